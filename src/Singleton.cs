/// <summary>
/// One lazily built instance per type, reached as Singleton&lt;T&gt;.GetInstance() or Instance, also
/// through the derived class name.
/// </summary>
public class Singleton<T> where T : new() {
    private static T _instance;

    public static T GetInstance() {
        if (_instance == null) {
            _instance = new T();
        }
        return _instance;
    }

    public static T Instance {
        get { return GetInstance(); }
    }
}
