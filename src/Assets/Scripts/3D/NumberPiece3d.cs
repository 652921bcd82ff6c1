/*
 * Sets score to the number a piece type stands for, a power of two, or to -1 for an empty cell.
 */
using UnityEngine;

public class NumberPiece3d : MonoBehaviour
{
    //得分
    private GamePiece3d piece;
    /// <summary>
    /// Holds the last value written by SetScore and stays 0 until it is first called.
    /// </summary>
    public int score;
    /// <summary>
    /// Types with no case leave score at its previous value. The k and m suffixes count in powers
    /// of two, so num1k gives 1024 and num1m gives 1048576, which is 2^20.
    /// </summary>
    public void SetScore(Grid.Piece3dType _type)
    {
        switch (_type)
        {
            // Each case doubles the one before, from num2 = 2^1 up to num512k = 2^19.
            case Grid.Piece3dType.num2:
                score = 2;
                break;
            case Grid.Piece3dType.num4:
                score = 4;
                break;
            case Grid.Piece3dType.num8:
                score = 8;
                break;
            case Grid.Piece3dType.num16:
                score = 16;
                break;
            case Grid.Piece3dType.num32:
                score = 32;
                break;
            case Grid.Piece3dType.num64:
                score = 64;
                break;
            case Grid.Piece3dType.num128:
                score = 128;
                break;
            case Grid.Piece3dType.num256:
                score = 256;
                break;
            case Grid.Piece3dType.num512:
                score = 512;
                break;
            case Grid.Piece3dType.num1k:
                score = 1024;
                break;
            case Grid.Piece3dType.num2k:
                score = 2048;
                break;
            case Grid.Piece3dType.num4k:
                score = 4096;
                break;
            case Grid.Piece3dType.num8k:
                score = 8192;
                break;
            case Grid.Piece3dType.num16k:
                score = 16384;
                break;
            case Grid.Piece3dType.num32k:
                score = 32768;
                break;
            case Grid.Piece3dType.num64k:
                score = 65536;
                break;
            case Grid.Piece3dType.num128k:
                score = 131072;
                break;
            case Grid.Piece3dType.num256k:
                score = 262144;
                break;
            case Grid.Piece3dType.num512k:
                score = 524288;
                break;
            case Grid.Piece3dType.num1m:
                score = 1048576;
                break;
            // -1 lies below every real value, all of which are 2 or more.
            case Grid.Piece3dType.empty:
                score = -1;
                break;
        }

    }
}
