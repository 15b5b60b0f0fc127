// Stand-in for the time service: nothing to set up here.
public class GL_Time : Singleton<GL_Time>
{
    public void Init()
    {
    }
}
