namespace AC
{
	
	/** How a var should be acquired */
	[System.Serializable]
	public enum GetVarMethod { EnteredValue, GlobalVariable, LocalVariable, ComponentVariable };
	
}
