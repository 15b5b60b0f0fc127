// Stand-in for the phone's vibration: a line in the log.
using UnityEngine;

public class GL_SDK : Singleton<GL_SDK>
{
    public void Vibrate(long milliseconds, int amplitude) => Debug.Log("Vibrate " + milliseconds + " ms");
}
