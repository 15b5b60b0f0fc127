/// <summary>
/// 播放中的声音
/// </summary>
public class GL_Audio
{
}
