// Stand-in for the renderer's effects: nothing is drawn here.
public class Gl_EffectManager : Singleton<Gl_EffectManager>
{
    public void DoUpdate(float dt)
    {
    }
}
