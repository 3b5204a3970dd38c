/// <summary>
/// Serializable enumerations shared by the game for achievements, bonuses, confirmations, events,
/// governor and guard kinds, items, languages, prisoner traits, a four-member State and weapons.
/// </summary>
[System.Serializable]
public enum AchievementStatus
{
	Locked,
	WaitingForUnlock,
	Unlocked
}

[System.Serializable]
public enum BonusType
{
	NoDeaths,
	NoHostile,
	NoMedical,
	Shop,
	Gym,
	NoInjury
}

[System.Serializable]
public enum ConfirmType
{
	None,
	FireGuard,
	StartNewGame,
	FlagNoSave,
	DisableTutorial,
	Search
}

[System.Serializable]
public enum EnumEventType
{
	Celebrity,
	Inspection,
	Crowded,
	Badass,
	Trade,
	Free,
	Execution
}

[System.Serializable]
public enum GovernorState
{
	Inactive,
	WaitingForCommand,
	TravelingToExecution,
	WaitingForExecution,
	Leaving
}

[System.Serializable]
public enum GuardType
{
	Guard,
	Warden,
	Governor,
	GuardKevlar,
	WardenKevlar
}

[System.Serializable]
public enum ItemCategory
{
	Guard,
	Floor,
	Cell,
	Shop,
	Gym,
	Infirmary,
	WardenQuarters,
	Misc,
	Prisoner
}

[System.Serializable]
public enum ItemType
{
	Kevlar,
	Isolation,
	Pillows,
	Radio,
	Window,
	PowerTools,
	IndPowerTools,
	BroFlex1,
	BroFlex2,
	MedTech1,
	MedTech2,
	MedTech3,
	SecurityCamera,
	EnergyDrink,
	ChocolateCake
}

[System.Serializable]
public enum Language
{
	English,
	ChineseSimplified,
	Japanese,
	Spanish,
	Korean
}

[System.Serializable]
public enum PrisonerColor
{
	Green,
	Purple,
	Brown
}

[System.Serializable]
public enum PrisonerType
{
	Tough,
	Wily,
	Dumpy
}

[System.Serializable]
public enum State
{
	/// <summary>
	/// Starts at 1, so the members run 1 to 4 and the default value 0 matches no member.
	/// </summary>
	Inactive = 1,
	Inspecting,
	Fleeing,
	WaitingToComplete
}

[System.Serializable]
public enum WeaponType
{
	/// <summary>
	/// Every weapon has an explicit number and the members are listed out of numeric order; None is
	/// 0 and is therefore the default value.
	/// </summary>
	Baton = 3,
	Gun = 50,
	Fist = 1,
	Shiv = 12,
	Generic = 2,
	None = 0
}
