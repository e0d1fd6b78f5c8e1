/// <summary>
/// Exchange entry pairing a source and a target PropData with two extra int settings.
/// </summary>
public class ExchangeConfig
{
    public int ID;

    public PropData form;
    public PropData to;

    public int prePropID;
    public int keepFrom;
}
