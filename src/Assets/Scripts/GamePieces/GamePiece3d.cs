/*
 * Holds a board piece's grid coordinates, type and world position, plus cached references to
 * optional sibling components. Each Init variant sets the coordinates and position from a
 * different source: a Grid cell, a Root help cell, or a spawn slot above the board.
 */
using UnityEngine;

public class GamePiece3d : MonoBehaviour
{
	public int x;
	public int y;
	public Vector3 pos;
	public Grid.Piece3dType type;
	public Grid grid;
	/// <summary>
	/// 提示
	/// </summary>
	public Root root;

	public MovablePiece3d moveComponent;

	public NumberPiece3d numberComponent;

	public LinePiece3d lineComponet;

	public void Init(int _x, int _y,Grid.Piece3dType _type,Grid _grid)
	{
		this.x = _x;
		this.y = _y;
		this.type = _type;
		this.grid = _grid;
		
		this.pos = grid.GetPosition(x, y);
	}

	/// <summary>
	/// 提示 在root控制
	/// </summary>
	public void InitHelp(int _x, int _y, Grid.Piece3dType _type, Root _root)
	{
		this.x = _x;
		this.y = _y;
		this.type = _type;
		this.root = _root;
		this.pos = _root.GetHelp2position(x , y);
	}

	//在0层的顶部产生一个形状的碎片
	public void InitY_1Layer(int _x ,  Grid.Piece3dType _type, Grid _grid)
	{
		this.x = _x;
		// A y of -1 marks a slot above layer 0, so the position comes from GetEmptyPosition
		// instead of GetPosition.
		this.y = -1;
		this.type = _type;
		this.grid = _grid;

		this.pos = grid.GetEmptyPosition(_x);
	}
	
	public bool isCanMoved()
	{
		return moveComponent != null;
	}

	private void Awake()
	{
		// A missing component leaves its field null; isCanMoved relies on this for moveComponent.
		this.moveComponent = GetComponent<MovablePiece3d>();
		this.numberComponent = GetComponent<NumberPiece3d>();
		this.lineComponet = GetComponent<LinePiece3d>();

	}

}
