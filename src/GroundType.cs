/// <summary>
/// Lists surface kinds, each with a display label in a DescriptionAttribute read through
/// reflection, because ToString gives the identifier, such as WoodOutdoors rather than Wood
/// (Outdoors). Count is not a surface: its value is 14, the number of members before it.
/// </summary>
public enum GroundType
{
	[System.ComponentModel.Description("Wood")]
	Wood,
	[System.ComponentModel.Description("Wood (Outdoors)")]
	WoodOutdoors,
	[System.ComponentModel.Description("Carpet")]
	Carpet,
	[System.ComponentModel.Description("Grass")]
	Grass,
	[System.ComponentModel.Description("Gravel")]
	Gravel,
	[System.ComponentModel.Description("Puddle")]
	Puddle,
	[System.ComponentModel.Description("Wood (Hollow)")]
	WoodHollow,
	[System.ComponentModel.Description("Forest")]
	Forest,
	[System.ComponentModel.Description("Concrete")]
	Concrete,
	[System.ComponentModel.Description("Concrete (Outdoors)")]
	ConcreteOutdoors,
	[System.ComponentModel.Description("Stone")]
	Stone,
	[System.ComponentModel.Description("Stone (Outdoors)")]
	StoneOutdoors,
	[System.ComponentModel.Description("Dirt")]
	Dirt,
	[System.ComponentModel.Description("Mud")]
	Mud,
	Count,
}
