// Stand-in for the store (billing): nothing can be bought here, so no-ads stays unbought; only a test's
// own code sets it.
public class GL_IAP_Logic : Singleton<GL_IAP_Logic>
{
    public bool _isNoAds;
}
