/*
 * Carries editor display settings for a field. The three-argument constructor leaves isNewLine
 * false; the four-argument one chains to it and then sets isNewLine.
 */
using UnityEngine;

// 编辑器中显示字段的属性：显示名称，依赖的字段，是否只读，是否换行
public class CustomerAttribute : PropertyAttribute
{
    public string label;
    public string dependField;
    public bool isReadOnly;
    public bool isNewLine;

    public CustomerAttribute(string label, string dependField, bool isReadOnly)
    {
        this.label = label;
        this.dependField = dependField;
        this.isReadOnly = isReadOnly;
    }

    public CustomerAttribute(string label, string dependField, bool isReadOnly, bool isNewLine) : this(label, dependField, isReadOnly)
    {
        this.isNewLine = isNewLine;
    }
}
