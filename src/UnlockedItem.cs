/// <summary>
/// An entry of the unlock queue. For a Message, Sprite holds the message text.
/// </summary>
public class UnlockedItem
{
  public UnlockType Type;
  public string Name;
  public string Sprite;
  public int Index;

  public UnlockedItem(UnlockType type, string name, string sprite, int index = 0)
  {
    Type = type;
    Name = name;
    Sprite = sprite;
    Index = index;
  }
}
