/// <summary>
/// The bakers; the value is the baker's ID and list position, and Baker (0) is the default.
/// </summary>
public enum BakerType
{
  Baker,
  Cat,
  Huntress,
  JackFrost,
  Angel,
  Robot
}
