namespace AC
{
	
	/** How game text is sorted. */
	[System.Serializable]
	public enum GameTextSorting { None, ByID, ByDescription };


}
