/// <summary>
/// One vehicle of the catalogue: its name, its price and its delivery time in seconds.
/// </summary>
[System.Serializable]
public class GarageCarProperties
{
    public string name;
    public int value;
    public int deliveryTime;
}
