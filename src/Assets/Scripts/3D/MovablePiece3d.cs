/*
 * Moves a grid piece and gives its model a looping idle animation. The three move methods each
 * check GamePiece3d.isCanMoved, then write the new x, y and local position into the shared
 * GamePiece3d. Move and HelpMove also tween the transform there over 0.3 seconds, while
 * MoveFormClouds only updates the data. Start picks an idle tween for the child named model from
 * the piece type, so the type must be set before Start runs.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 步骤1-普通的棋子
/// </summary>
public class MovablePiece3d : MonoBehaviour
{
    private GamePiece3d piece;
    public Tweener pieceTweener;
    private ParticleSystem ps;
    /// <summary>
    /// Duration in seconds of the DOLocalMove tweens in Move and HelpMove.
    /// </summary>
    private float time = 0.3f;
    private float cloud_time = 0.5f;
    // Use this for initialization
    void Awake()
    {
        piece = GetComponent<GamePiece3d>();
    }


    public void Move(int newX, int newY)
    {
        if (piece.isCanMoved())
        {
            piece.x = newX;
            piece.y = newY;
            piece.pos = piece.grid.GetPosition(newX, newY);
            transform.DOLocalMove(piece.pos, time, false);
        }
    }
    /// <summary>
    /// Same bookkeeping as Move but with no tween, so the transform stays where it is until
    /// something else places it at piece.pos.
    /// </summary>
    public void MoveFormClouds(int newX, int newY)
    {
        if (piece.isCanMoved())
        {
            piece.x = newX;
            piece.y = newY;
            piece.pos = piece.grid.GetPosition(newX, newY);
        }
    }
    public void HelpMove(int newX, int newY)
    {
        if (piece.isCanMoved())
        {
            piece.x = newX;
            piece.y = newY;
            // The target comes from the root's GetHelp2position rather than the grid's
            // GetPosition.
            piece.pos = piece.root.GetHelp2position(newX, newY);
            transform.DOLocalMove(piece.pos, time, false);

        }
    }

    void Start()
    {
        float len = 1f;
        // Find returns null if there is no child named model, and each branch below then fails
        // when it uses model.
        Transform model = transform.Find("model");
        // Each value type shares its animation with a larger one, e.g. num2 with num2k, while
        // num1k pairs with num1m. Types not listed get no tween, and pieceTweener stays null.
        if (piece.type == Grid.Piece3dType.num2 || piece.type == Grid.Piece3dType.num2k)
        {
            // The model starts at +20 degrees yaw and rotates to -20 over 1 second; Yoyo with -1
            // loops swings it back and forth forever.
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, 20, 0));
            pieceTweener = model.DORotate(new Vector3(0, -20, 0), len).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num4 || piece.type == Grid.Piece3dType.num4k)
        {
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
            pieceTweener = model.DORotate(new Vector3(0, 30, 0), len).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num8 || piece.type == Grid.Piece3dType.num8k)
        {
            pieceTweener = model.DOShakeRotation(len * 2, new Vector3(20, 20, 20), 10, 90).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num16 || piece.type == Grid.Piece3dType.num16k)
        {
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, 45, 0));
            pieceTweener = model.DORotate(new Vector3(0, -45, 0), len).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num32 || piece.type == Grid.Piece3dType.num32k)
        {
            pieceTweener = model.DOPunchRotation(new Vector3(30, 0, 0), len * 2, 10, 1).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num64 || piece.type == Grid.Piece3dType.num64k)
        {
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, -45, 0));
            pieceTweener = model.DORotate(new Vector3(0, 45, 0), len).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num128 || piece.type == Grid.Piece3dType.num128k)
        {
            model.transform.localRotation = Quaternion.Euler(new Vector3(20, 0, 0));
            pieceTweener = model.DORotate(new Vector3(-20, 0, 0), len).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num256 || piece.type == Grid.Piece3dType.num256k)
        {
            pieceTweener = model.DOShakeRotation(len * 2, new Vector3(20, 0, 0), 10, 90).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num512 || piece.type == Grid.Piece3dType.num512k)
        {
            pieceTweener = model.DOPunchRotation(new Vector3(-30, 0, 0), len * 2, 10, 1).SetLoops(-1, LoopType.Yoyo);
        }
        else if (piece.type == Grid.Piece3dType.num1k || piece.type == Grid.Piece3dType.num1m)
        {
            model.transform.localRotation = Quaternion.Euler(new Vector3(-45, 0, 0));
            pieceTweener = model.DORotate(new Vector3(45, 0, 0), len).SetLoops(-1, LoopType.Yoyo);
        }
    }

}
