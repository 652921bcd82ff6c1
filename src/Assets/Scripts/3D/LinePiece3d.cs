/*
 * Maps a piece's type to a line color: Awake builds a lookup from the inspector pairs and caches
 * the sibling GamePiece3d, then SetColor copies the color for that piece's current type into the
 * public color field.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消线
/// </summary>
public class LinePiece3d : MonoBehaviour
{
    private GamePiece3d piece;
    public ParticleSystem line;
    public Color color;
    public ParticleSystem sixEffect;
    [System.Serializable]
    public struct  LineColor
    {
         public Grid.Piece3dType type;
         public Color color;
    }
    public LineColor[] lineColors;
    /// <summary>
    /// Filled once in Awake; if lineColors lists a type twice, only the first entry is kept.
    /// </summary>
    private Dictionary<Grid.Piece3dType, Color> LineTypeColorDict;
    // Use this for initialization
    void Awake()
    {
        LineTypeColorDict = new Dictionary<Grid.Piece3dType, Color>();
        for (int i = 0; i < lineColors.Length; i++)
        {
            if (!LineTypeColorDict.ContainsKey(lineColors[i].type))
            {
                LineTypeColorDict.Add(lineColors[i].type, lineColors[i].color);
            }
        }
        piece = GetComponent<GamePiece3d>();
    }
    public void SetColor()
    {
        // Throws KeyNotFoundException when the piece's current type has no entry in lineColors.
        color = LineTypeColorDict[piece.type];
    }
    private void OnSpawned()
    {
        line = null;
        if (sixEffect != null)
        {
            sixEffect = null;
        }
    }
    private void OnDespawned()
    {
        line = null;
    }
  
    
}
