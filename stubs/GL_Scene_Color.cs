// Stand-in for the renderer's scene colours: nothing is drawn here.
public class GL_Scene_Color : Singleton<GL_Scene_Color>
{
    public void SwitchSceneColor()
    {
    }
}
