/// <summary>
/// The second traffic car; it drives as the first one does.
/// </summary>
public class Car2AIScript : Car1AIScript {
}
