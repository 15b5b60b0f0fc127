/*
 * An attribute holding one name string given to a marked member.
 */
using System;

/// <summary>
/// 检视面板显示名
/// </summary>
public class GL_NameAttribute : Attribute
{
    public string _name;

    public GL_NameAttribute(string name)
    {
        _name = name;
    }
}
