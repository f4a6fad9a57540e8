/*
 * Event argument types for clicks in a preview: photo and text clicks wrap the clicked item's info
 * object, while memo line, arrow and square clicks carry an author, X, Y and line or shape info.
 */
using BelvoZo;

namespace DalroVik.fol_preview;

public class PhotoClickArgs : System.EventArgs
{
	public PhotoInfo PhotoInfo;
	public PhotoClickArgs(PhotoInfo photoInfo_)
	{
		PhotoInfo = photoInfo_;
	}
}

public class MojiClickArgs : System.EventArgs
{
	public MojiInfo MojiInfo;
	public MojiClickArgs(MojiInfo mojiInfo_)
	{
		MojiInfo = mojiInfo_;
	}
}

/// <summary>
/// No constructor, so each field stays null or zero until the sender assigns it.
/// </summary>
public class MemoLineLineClickArgs : System.EventArgs
{
	public string Author;
	public int X;
	public int Y;

	public LineInfo lineInfo;
}

public class MemoLineArrowClickArgs : System.EventArgs
{
	public string Author;
	public int X;
	public int Y;

	public LineInfo lineInfo;
}

public class MemoShapeSquareClickArgs : System.EventArgs
{
	public string Author;
	public int X;
	public int Y;

	public ShapeInfo shapeInfo;
}
