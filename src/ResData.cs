/// <summary>
/// A resource queued for preloading: its bundle name and how many more times to load it.
/// </summary>
public class ResData {
    public string name;
    public int num;
}
