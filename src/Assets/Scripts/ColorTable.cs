/*
 * Holds a shared type-to-color lookup, built in Awake from inspector pairs and exposed through the
 * static Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorTable : MonoBehaviour {

    
    //颜色
    [System.Serializable]
    public struct LineColor
    {
        public Grid.Piece3dType type;
        public Color color;
    }
    public LineColor[] lineColors;
    public Dictionary<Grid.Piece3dType, Color> LineTypeColorDict;

    public static ColorTable Instance;
    // Use this for initialization
    void Awake()
    {
        LineTypeColorDict = new Dictionary<Grid.Piece3dType, Color>();
        // When a type appears twice in lineColors, only its first color is kept.
        for (int i = 0; i < lineColors.Length; i++)
        {
            if (!LineTypeColorDict.ContainsKey(lineColors[i].type))
            {
                LineTypeColorDict.Add(lineColors[i].type, lineColors[i].color);
            }
        }
        Instance = this;
    }
}
