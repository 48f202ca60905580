/// <summary>
/// The map screen; it remembers the vehicle category picked on it.
/// </summary>
public class MapInterface : GenericInterfaceController
{
    public static int carCategory;
}
