/*
 * Static label helpers that recursively recolor the effect color of every label under a transform,
 * plus three shared opaque colors.
 */
using UnityEngine;

public class csUTILLHelper
{
    public static void ChangeColorLabelOutLineInChild(Transform _parent , Color _color)
    {
        for ( int i = 0; i < _parent.childCount; i++ )
        {
            Transform _child = _parent.GetChild(i);

            UILabel _label = _child.GetComponent<UILabel>();
            if (_label != null)
            {
                _label.effectColor =_color;
            }

            if(_child.childCount > 0 )
            {
                // Recursion reaches every descendant depth-first, but the parent's own label is
                // not changed.
                ChangeColorLabelOutLineInChild(_child, _color );
            }
        }
    }

    /// <summary>
    /// Each channel is written as a 0-255 value and divided into Unity's 0-1 range.
    /// </summary>
    public static Color _color_01 = new Color(69f / 255f, 132f / 255f, 6f / 255f, 255f / 255f);
    public static Color _color_02 = new Color(128f / 255f, 70f / 255f, 18f / 255f, 255f / 255f);
    public static Color _color_03 = new Color(94f / 255f, 94f / 255f, 94f / 255f, 255f / 255f);
}
