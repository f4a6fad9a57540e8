/*
 * Declares the click-event delegate signatures, each taking the sender as object plus an argument
 * object specific to that kind of click.
 */
namespace DalroVik.fol_preview;

/// <summary>
/// Balloon, first-pin and photo clicks all pass PhotoClickArgs.
/// </summary>
public delegate void BalloonClickEventHandler(object source, PhotoClickArgs e);

public delegate void FirstPinClickEventHandler(object source, PhotoClickArgs e);

/// <summary>
/// The memo and moji handlers each take their own argument type instead of PhotoClickArgs.
/// </summary>
public delegate void MemoLineArrowEventHandler(object source, MemoLineArrowClickArgs e);

public delegate void MemoLineLineEventHandler(object source, MemoLineLineClickArgs e);

public delegate void MemoShapeSquareEventHandler(object source, MemoShapeSquareClickArgs e);

public delegate void MojiClickEventHandler(object source, MojiClickArgs e);

public delegate void PhotoClickEventHandler(object source, PhotoClickArgs e);
