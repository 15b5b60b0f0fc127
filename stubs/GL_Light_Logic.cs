// Stand-in for the renderer's lights: nothing is drawn here.
public class GL_Light_Logic : Singleton<GL_Light_Logic>
{
    public void Init()
    {
    }
}
