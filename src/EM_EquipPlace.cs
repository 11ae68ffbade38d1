// Equipment slot numbers as the item configs' "pos" holds them.
public enum EM_EquipPlace
{
	Ride = 11
}
