/// <summary>
/// A big target that takes hits like a structure, its engines' too.
/// </summary>
public class Airship : Structure
{
}
