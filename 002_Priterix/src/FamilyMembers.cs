// The family members who go on missions and carry home effects; each one is a playable character (EnumUtility.ToPlayerCharacterEnum).
public enum FamilyMembers
{
	AnyOne = -1, // no member chosen yet
	John = 0,
	Mark = 1,
	Kevin = 2,
	Linda = 3,
	Lucy = 4,
	Joey = 5
}
