// Stand-in for the store's purchase manager: there is no store here.
public class IAPManager : Singleton<IAPManager>
{
    public void Init()
    {
    }
}
