/*
 * Draws a grid of lines facing the camera with Unity's immediate-mode GL API after the camera
 * renders. OnPostRender calls SetupGrid, which unprojects four viewport corners at the depth of
 * gridLocation into a world-space origin, a far corner and two unit axes. AlignGrid then snaps
 * both corners to cellSize steps, widens the grid by one cell on each side and leaves the span
 * lengths in gW. The draw loops read those values and emit one start/end vertex pair per line
 * along each axis from gO. Every method shares the private fields gO, gOO, gS, ddS, diagShift and
 * gW, so a Setup method and the Align method it calls must run before any loop reads them. The
 * lettered Setup, Align, SnapToCell and DrawGrid methods repeat the same steps with their own
 * constant inputs and call one another in varying combinations.
 */
using UnityEngine;

/// <summary>
/// Unity sends OnPostRender only to scripts on a camera's GameObject in the built-in render
/// pipeline. The grid itself is built from Camera.main, which need not be the camera that carries
/// this component, and it is recomputed from that camera's pose on every call.
/// </summary>
public class InfiniteGrid : MonoBehaviour {

	/// <summary>
	/// Only the depth of this position is used. Its viewport z, the distance in front of
	/// Camera.main, selects the plane that the corners are unprojected onto, and its x and y are
	/// discarded.
	/// </summary>
	public Vector3 gridLocation;	// world location for the grid
	
	/// <summary>
	/// A Setup method sets this to an unprojected viewport point, and the Align method that follows
	/// overwrites it with a snapped corner. Every draw loop starts its lines here, so it has to be
	/// aligned before drawing.
	/// </summary>
	private Vector3 gO;	// grid origin
	/// <summary>
	/// The far corner paired with gO. After alignment it is read only to derive gW.
	/// </summary>
	private Vector3 gOO;	// grid outer origin
	/// <summary>
	/// Unit direction from gO toward the side reference point. If the two points coincide,
	/// Normalize leaves it zero, and every projection onto it, and with them gW.x, becomes zero.
	/// </summary>
	private Vector3 gS;	// grid side
	/// <summary>
	/// Unit direction from gO toward the depth reference point, with the same zero case as gS.
	/// Lines of one family step along it, and lines of the other family run its full length gW.y.
	/// </summary>
	private Vector3 ddS;// grid depth side
	/// <summary>
	/// Bisector of gS and ddS, scaled to cellSize times the square root of two. With perpendicular
	/// unit axes it equals gS*cellSize + ddS*cellSize, so adding or subtracting it moves a corner
	/// exactly one cell along each axis. For example, cellSize 1 gives a shift of length 1.414.
	/// </summary>
	private Vector3 diagShift;	// diagonal dimension shift
	
	/// <summary>
	/// x holds the aligned span along gS and y the span along ddS. Both are magnitudes, so they are
	/// never negative, and they act as the inclusive upper bounds of the draw loops.
	/// </summary>
	private Vector2 gW;	// grid width
	
	/// <summary>
	/// Activated through SetPass while show is true, so it must be assigned by then, since SetPass
	/// on a null reference throws.
	/// </summary>
	public Material lineMat;
	/// <summary>
	/// When false, the draw methods still open and close a GL batch, but they skip the grid
	/// recomputation and emit no vertices.
	/// </summary>
	public bool show = true;	
	/// <summary>
	/// Grid spacing in world units, used by the snapping, by diagShift and as the loop step in
	/// OnPostRender. It has to be positive: at 0 the snap division yields infinity or NaN, which
	/// makes the corners and gW NaN, so the loop conditions fail and no lines are drawn.
	/// </summary>
	public float cellSize = 1f;

	/// <summary>
	/// Same steps as SetupGrid with its own four viewport inputs, then hands the frame to
	/// AlignGridG.
	/// </summary>
	private void SetupGridA()
	{
		// All four unprojected points below share this distance from Camera.main, so they lie on
		// one plane parallel to the camera's image plane.
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(191f, 1685f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	333f, 481f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1288f, 195f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1390f, 573f, 	worldPosZ));
		 
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		// Recomputed on every call, so a changed cellSize takes effect at the next setup.
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		// Alignment reads gO, gOO, gS, ddS and diagShift, so it can only come after all of them
		// have been assigned above.
		AlignGridG();
	}

	/// <summary>
	/// Same computation as SnapToCell: projects onto the axis and floors the length to whole cells.
	/// </summary>
	Vector3 SnapToCellA(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		// The length is never negative, so flooring it rounds toward the axis origin from either
		// side of it.
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}

	/// <summary>
	/// Same batch structure as OnPostRender, but it takes the shared fields from SetupGridH and
	/// places lines at fixed start offsets and fixed steps rather than multiples of cellSize.
	/// </summary>
	void DrawGridA()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(0);
		// GL.Begin above runs regardless of show, so the matching GL.End below is always reached.
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			// Must come before the loops, because they read gO, gS, ddS and gW exactly as this
			// call leaves them.
			SetupGridH();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 659f; y<=gW.y; y+= 1041f)
			{
				// Each line starts y units along ddS from gO and spans the full aligned width
				// along gS. If the start offset exceeds gW.y, this family draws no line at all.
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				// Vertices are sent in start/end pairs, and the mode given to GL.Begin decides how
				// consecutive vertices are joined.
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1444f ; x<=gW.x; x+= 1093f)
			{
				// Lines of the second family start x units along gS and span gW.y along ddS.
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		// Closes the batch whether or not any vertex was sent, keeping Begin and End paired.
		GL.End();
	}

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridJ.
	/// </summary>
	void SetupGridB()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(239f, 586f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	119f, 355f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1874f, 1550f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1282f, 110f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		// Every Align method overwrites gO and gOO and refills gW, so whichever one runs last
		// decides what the draw loops see.
		AlignGridJ();
	}	
	
	/// <summary>
	/// Same corner snapping as AlignGrid through lettered snap methods. Every SnapToCell variant
	/// returns the same value for the same inputs, so these corners match what AlignGrid would
	/// produce.
	/// </summary>
	void AlignGridA()
	{
		Vector3 sideSnap = SnapToCellB(gO, gS, true);
		Vector3 depthSnap = SnapToCellL(gO, ddS, true);
		// Pulling gO back by diagShift, and pushing gOO forward by it below, keeps the grid one
		// cell past the snapped corners on both sides.
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellL(gOO, gS, true);
		depthSnap = SnapToCellG(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		// Projecting the corner-to-corner span onto each axis gives the side length, and the next
		// line does the same for the depth length.
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}	
	
	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridO.
	/// </summary>
	void DrawGridB()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			// This call replaces gO, gS, ddS and gW, so whatever an earlier setup stored is lost
			// before the loops run.
			SetupGridO();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 452f; y<=gW.y; y+= 1486f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 340f ; x<=gW.x; x+= 1014f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridL.
	/// </summary>
	void SetupGridC()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1451f, 321f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1790f, 1606f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1573f, 482f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1022f, 1302f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridL();
	}	

	/// <summary>
	/// Same computation as SnapToCell. The bool argument does not enter the arithmetic.
	/// </summary>
	Vector3 SnapToCellB(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}

	/// <summary>
	/// Same steps as AlignGrid. Since the snap variants agree, the mix of flags passed here does
	/// not change the corners.
	/// </summary>
	void AlignGridB()
	{
		Vector3 sideSnap = SnapToCellG(gO, gS, false);
		Vector3 depthSnap = SnapToCellD(gO, ddS, true);
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellJ(gOO, gS, false);
		depthSnap = SnapToCellI(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Same steps as AlignGrid, with the origin snapped through SnapToCellE and SnapToCellA and the
	/// far corner through SnapToCellD and SnapToCellG.
	/// </summary>
	void AlignGridC()
	{
		Vector3 sideSnap = SnapToCellE(gO, gS, true);
		Vector3 depthSnap = SnapToCellA(gO, ddS, true);
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellD(gOO, gS, false);
		depthSnap = SnapToCellG(gOO, ddS, false);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Like DrawGridA, but it activates pass 1 of lineMat and takes the shared fields from
	/// SetupGridE.
	/// </summary>
	void DrawGridC()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(1);
			SetupGridE();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 484f; y<=gW.y; y+= 1798f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 167f ; x<=gW.x; x+= 1224f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Builds the default frame from the four corners of Camera.main's view at the depth of
	/// gridLocation, derives both axes and diagShift, then snaps the corners with AlignGrid.
	/// Camera.main has to resolve to a camera tagged MainCamera, otherwise each access throws.
	/// </summary>
	void SetupGrid()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		// Viewport (0,0) is the lower-left of the view, so gO starts at that corner on the grid
		// plane.
		gO= Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 		worldPosZ));
		
		// Viewport (1,1) is the upper-right corner, diagonally opposite gO.
		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1f, 1f, 	worldPosZ));
		// Lower-right corner: together with gO it fixes the side axis along the bottom edge of the
		// view.
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1f, 0f, 	worldPosZ));
		// Upper-left corner: together with gO it fixes the depth axis along the left edge of the
		// view.
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	0f, 1f, 	worldPosZ));
		
		
		// All points share one depth, so both axes lie in a plane parallel to the image plane, and
		// for a standard perspective or orthographic projection they meet at a right angle.
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		// Two perpendicular unit vectors sum to length √2, so normalizing and rescaling by
		// cellSize·√2 gives back gS*cellSize + ddS*cellSize. For example, cellSize 0.5 yields a
		// shift of about 0.707.
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		// Must follow the axis and diagShift assignments, since alignment reads all of them.
		AlignGrid();	
	}	

	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridO and uses a batch opened with
	/// GL.LINES.
	/// </summary>
	void DrawGridD()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			SetupGridO();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 1513f; y<=gW.y; y+= 607f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 554f ; x<=gW.x; x+= 1762f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same steps as AlignGrid, reached from SetupGridJ, SetupGridK and SetupGridN.
	/// </summary>
	void AlignGridD()
	{
		Vector3 sideSnap = SnapToCellA(gO, gS, false);
		Vector3 depthSnap = SnapToCellH(gO, ddS, true);
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellJ(gOO, gS, false);
		depthSnap = SnapToCellI(gOO, ddS, false);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridF.
	/// </summary>
	void SetupGridD()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(986f, 1344f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1785f, 434f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1949f, 941f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1278f, 1648f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridF();
	}	

	/// <summary>
	/// Like DrawGridA, but it uses pass 1 and takes the shared fields from SetupGridD.
	/// </summary>
	void DrawGridE()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(0);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(1);
			SetupGridD();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 132f; y<=gW.y; y+= 1361f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1915f ; x<=gW.x; x+= 1887f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same steps as AlignGrid, reached from SetupGridI.
	/// </summary>
	void AlignGridE()
	{
		Vector3 sideSnap = SnapToCellA(gO, gS, true);
		Vector3 depthSnap = SnapToCell(gO, ddS, false);		
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellL(gOO, gS, true);
		depthSnap = SnapToCellF(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Like DrawGridA, but it uses pass 1 and takes the shared fields from SetupGridK.
	/// </summary>
	void DrawGridF()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(0);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(1);
			SetupGridK();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 1028f; y<=gW.y; y+= 637f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1831f ; x<=gW.x; x+= 206f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same steps as AlignGrid, reached from SetupGridD and SetupGridO.
	/// </summary>
	void AlignGridF()
	{
		Vector3 sideSnap = SnapToCellJ(gO, gS, true);
		Vector3 depthSnap = SnapToCellL(gO, ddS, false);
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellL(gOO, gS, false);
		depthSnap = SnapToCell(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Same computation as SnapToCell.
	/// </summary>
	Vector3 SnapToCellC(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}	
	
	Vector3 SnapToCellD(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}	
	
	Vector3 SnapToCellE(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}

	Vector3 SnapToCellF(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}
	
	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridJ.
	/// </summary>
	void SetupGridE()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1991f, 1228f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1658f, 248f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	3f, 1742f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1522f, 1725f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridJ();
	}

	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridH and uses a GL.LINES batch.
	/// </summary>
	void DrawGridG()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			SetupGridH();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 228f; y<=gW.y; y+= 5f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 818f ; x<=gW.x; x+= 1216f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Replaces both corners with cell-aligned ones and stores the span in gW. Cells are counted
	/// along each axis from the world origin, not from gridLocation.
	/// </summary>
	void AlignGrid()
	{
		// Adding the two snapped projections keeps only the parts of gO that lie along gS and ddS.
		// With perpendicular axes, anything along the viewing direction is dropped, so the corner
		// lands in the plane through the world origin spanned by the axes.
		Vector3 sideSnap = SnapToCell(gO, gS, true);
		Vector3 depthSnap = SnapToCell(gO, ddS, true);
		// Example with cellSize 1 and gS along world +x: a corner at x = −5.15 snaps toward zero
		// to −5, and the shift then moves it to −6.
		gO = sideSnap + depthSnap - diagShift;
		
		// The far corner uses the same rounding toward zero, which can pull it inward, and the
		// added shift below makes up for that.
		sideSnap = SnapToCell(gOO, gS, false);
		depthSnap = SnapToCell(gOO, ddS, false);
		// Continuing the example, +5.15 snaps to 5 and the shift moves it to 6.
		gOO = sideSnap + depthSnap + diagShift;
		
		// In the example the span along gS is 6 − (−6), so gW.x becomes 12.
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Same computation as SnapToCell.
	/// </summary>
	Vector3 SnapToCellG(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}

	/// <summary>
	/// Same computation as SnapToCell.
	/// </summary>
	Vector3 SnapToCellH(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}

	/// <summary>
	/// Same steps as AlignGrid, reached from SetupGridA.
	/// </summary>
	void AlignGridG()
	{
		Vector3 sideSnap = SnapToCellK(gO, gS, false);
		Vector3 depthSnap = SnapToCellC(gO, ddS, false);
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellD(gOO, gS, true);
		depthSnap = SnapToCellE(gOO, ddS, false);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by the default
	/// AlignGrid.
	/// </summary>
	void SetupGridF()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(152f, 359f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	932f, 1191f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	363f, 81f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1229f, 443f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGrid();
	}	
	
	/// <summary>
	/// Same computation as SnapToCell.
	/// </summary>
	Vector3 SnapToCellI(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}

	/// <summary>
	/// Same steps as AlignGrid, with the origin snapped through SnapToCellC and SnapToCellI.
	/// </summary>
	void AlignGridH()
	{
		Vector3 sideSnap = SnapToCellC(gO, gS, false);
		Vector3 depthSnap = SnapToCellI(gO, ddS, false);
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellL(gOO, gS, true);
		depthSnap = SnapToCellH(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridO and uses a GL.LINES batch.
	/// </summary>
	void DrawGridH()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			SetupGridO();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 1576f; y<=gW.y; y+= 1861f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1769f ; x<=gW.x; x+= 347f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by the default
	/// AlignGrid.
	/// </summary>
	void SetupGridG()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(836f, 1608f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1503f, 81f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	111f, 409f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1358f, 988f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGrid();
	}

	/// <summary>
	/// Same steps as AlignGrid, with the origin snapped through SnapToCellC and SnapToCellH.
	/// </summary>
	void AlignGridI()
	{
		Vector3 sideSnap = SnapToCellC(gO, gS, true);
		Vector3 depthSnap = SnapToCellH(gO, ddS, false);		
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellI(gOO, gS, false);
		depthSnap = SnapToCell(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;		
	}

	/// <summary>
	/// Same steps as AlignGrid, reached from SetupGridB, SetupGridE and SetupGridM.
	/// </summary>
	void AlignGridJ()
	{
		Vector3 sideSnap = SnapToCellJ(gO, gS, true);
		Vector3 depthSnap = SnapToCellG(gO, ddS, false);		
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCell(gOO, gS, false);
		depthSnap = SnapToCellI(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	// function is called after camera renders the scene
	void OnPostRender()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		// GL.Begin above runs whether or not show is set, but SetupGrid runs only inside this
		// branch, so hidden frames skip the recomputation.
		if(show)
		{
			Material mat = lineMat;
			// Pass 0 of lineMat becomes the active state for the immediate-mode vertices that
			// follow in this batch.
			mat.SetPass(0);
			
			// draw grid lines in grid-relative space
			// left to right
			SetupGrid();
			// Lines are spaced one cell apart and run while within gW.y. With float
			// accumulation, the last line appears only when the sum does not overshoot gW.y. When
			// gW.y is 0, a single line is still drawn at y 0.
			for(float y = 0f; y<=gW.y; y+=cellSize)
			{
				// In the worked example (gW.y 12, cellSize 1), this family yields 13 lines, at y =
				// 0 through 12.
				Vector3 start = gO + ddS * y;
				// The end point lies gW.x along gS, so every line reaches the far aligned edge.
				Vector3 end = start + gS * gW.x;
				// GL.LINES consumes vertices two at a time, so each start/end pair becomes one
				// separate segment.
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 0f ; x<=gW.x; x+=cellSize)
			{
				// The same scheme on the other axis: with gW.x 12 and cellSize 1, lines at x = 0
				// through 12 give 13 segments, each running the full gW.y along ddS.
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		// Closes the batch opened before the show check, so Begin and End stay balanced whether or
		// not lines were drawn.
		GL.End();
	}

	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridN and uses a GL.LINES batch.
	/// </summary>
	void DrawGridI()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			SetupGridN();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 573f; y<=gW.y; y+= 585f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1876f ; x<=gW.x; x+= 1788f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridM.
	/// </summary>
	void SetupGridH()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1553f, 436f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	893f, 1768f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1225f, 682f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	108f, 1281f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridM();
	}	

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridE.
	/// </summary>
	void SetupGridI()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1403f, 911f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1074f, 1554f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	335f, 1890f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1022f, 1320f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridE();
	}

	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridP.
	/// </summary>
	void DrawGridJ()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(0);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			SetupGridP();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 1788f; y<=gW.y; y+= 47f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1073f ; x<=gW.x; x+= 361f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridD.
	/// </summary>
	void SetupGridJ()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(991f, 566f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1689f, 1716f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1815f, 803f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	134f, 1790f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridD();
	}	

	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridH and uses a GL.LINES batch.
	/// </summary>
	void DrawGridK()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			SetupGridH();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 22f; y<=gW.y; y+= 505f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 587f ; x<=gW.x; x+= 105f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same steps as AlignGrid, with the origin snapped through SnapToCellG and SnapToCellA.
	/// </summary>
	void AlignGridK()
	{
		Vector3 sideSnap = SnapToCellG(gO, gS, true);
		Vector3 depthSnap = SnapToCellA(gO, ddS, false);		
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellL(gOO, gS, true);
		depthSnap = SnapToCellJ(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Same steps as AlignGrid, reached from SetupGridC and SetupGridL.
	/// </summary>
	void AlignGridL()
	{
		Vector3 sideSnap = SnapToCellJ(gO, gS, true);
		Vector3 depthSnap = SnapToCell(gO, ddS, true);		
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellB(gOO, gS, true);
		depthSnap = SnapToCellB(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}

	/// <summary>
	/// Like DrawGridA, but it uses pass 1 and takes the shared fields from SetupGridC.
	/// </summary>
	void DrawGridL()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(0);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(1);
			SetupGridC();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 1471f; y<=gW.y; y+= 1977f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1291f ; x<=gW.x; x+= 1084f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Like DrawGridA, but it takes the shared fields from SetupGridL and uses a GL.LINES batch.
	/// </summary>
	void DrawGridM()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(0);
			SetupGridL();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 570f; y<=gW.y; y+= 1440f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 1600f ; x<=gW.x; x+= 341f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Like DrawGridA, but it uses pass 1, takes the shared fields from SetupGridM and uses a
	/// GL.LINES batch.
	/// </summary>
	void DrawGridN()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(1);
			SetupGridM();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 579f; y<=gW.y; y+= 998f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 400f ; x<=gW.x; x+= 1118f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}

	/// <summary>
	/// Same computation as SnapToCell.
	/// </summary>
	Vector3 SnapToCellJ(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}
	
	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridD.
	/// </summary>
	void SetupGridK()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(839f, 847f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1879f, 1397f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1668f, 66f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	284f, 1462f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridD();
	}	
	
	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridL.
	/// </summary>
	void SetupGridL()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1362f, 1448f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	687f, 1406f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	654f, 596f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1279f, 1693f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridL();
	}	
	
	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridJ.
	/// </summary>
	void SetupGridM()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1651f, 870f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	50f, 92f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	853f, 1156f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	833f, 1474f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridJ();
	}
	
	/// <summary>
	/// Like DrawGridL, with pass 1 and SetupGridC, but its batch is opened with GL.LINES.
	/// </summary>
	void DrawGridO()
	{
		// draw the grid
		// lines equal to the number of blocks
		GL.Begin(GL.LINES);
		if(show)
		{
			Material mat = lineMat;
			mat.SetPass(1);
			SetupGridC();
			// draw grid lines in grid-relative space
			// left to right
			for(float y = 1141f; y<=gW.y; y+= 1731f)
			{
				Vector3 start = gO + ddS * y;
				Vector3 end = start + gS * gW.x;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		
			// back to forward
			for(float x = 683f ; x<=gW.x; x+= 1141f)
			{
				Vector3 start = gO + gS * x;
				Vector3 end = start + ddS * gW.y;
				GL.Vertex3(start.x, start.y, start.z);
				GL.Vertex3(end.x, end.y, end.z);
			}
		}
		GL.End();
	}
	
	/// <summary>
	/// Returns the component of point along axis, shortened to a whole number of cells. A point
	/// perpendicular to the axis projects to the zero vector, and the result is then zero.
	/// </summary>
	Vector3 SnapToCell(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		// The length is floored rather than a signed coordinate, so rounding goes toward the axis
		// origin on both sides. With cellSize 1, a projection 3.7 units along the axis gives 3,
		// and one 3.7 units the opposite way also gives 3, not 4.
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		// normalized keeps the projection's own direction, which may point opposite the axis. A
		// zero projection stays zero, so the snapped result is zero too.
		projected = projected.normalized * snapped;
		return projected;
	}

	/// <summary>
	/// Same computation as SnapToCell.
	/// </summary>
	Vector3 SnapToCellK(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}
	
	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridD.
	/// </summary>
	void SetupGridN()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1007f, 790f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	951f, 1327f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	756f, 1986f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1034f, 1914f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridD();
	}	
	
	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by AlignGridF.
	/// </summary>
	void SetupGridO()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(81f, 1837f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1996f, 1006f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	115f, 374f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1800f, 63f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGridF();
	}

	/// <summary>
	/// Same computation as SnapToCell.
	/// </summary>
	Vector3 SnapToCellL(Vector3 point, Vector3 axis, bool flag)
	{
		Vector3 projected = Vector3.Project(point, axis);
		float snapped = Mathf.Floor(projected.magnitude / cellSize) * cellSize;
		
		projected = projected.normalized * snapped;
		return projected;
	}
	
	/// <summary>
	/// Same steps as AlignGrid, reached from SetupGridH.
	/// </summary>
	void AlignGridM()
	{
		Vector3 sideSnap = SnapToCellA(gO, gS, false);
		Vector3 depthSnap = SnapToCellJ(gO, ddS, false);		
		gO = sideSnap + depthSnap - diagShift;
		
		sideSnap = SnapToCellJ(gOO, gS, false);
		depthSnap = SnapToCellF(gOO, ddS, true);
		gOO = sideSnap + depthSnap + diagShift;
		
		Vector3 span = gOO - gO;
		gW.x = Vector3.Project(span, gS).magnitude;
		gW.y = Vector3.Project(span, ddS).magnitude;
	}
	
	/// <summary>
	/// Same pattern as SetupGrid with its own viewport inputs, then aligned by the default
	/// AlignGrid.
	/// </summary>
	void SetupGridP()
	{
		float worldPosZ = Camera.main.WorldToViewportPoint(gridLocation).z;
		gO= Camera.main.ViewportToWorldPoint(new Vector3(1951f, 1430f, 			worldPosZ));

		gOO = Camera.main.ViewportToWorldPoint(new Vector3(	1745f, 1893f, 		worldPosZ));
		Vector3 sidePoint = Camera.main.ViewportToWorldPoint(new Vector3(	1110f, 93f, 	worldPosZ));
		Vector3 depthPoint = Camera.main.ViewportToWorldPoint(new Vector3(	1399f, 250f, 	worldPosZ));
		
		gS = sidePoint - gO;
		gS.Normalize();
		ddS = depthPoint - gO;
		ddS.Normalize();
		
		Vector3 tempShift = (gS + ddS).normalized;
		diagShift = tempShift * Mathf.Sqrt(cellSize*cellSize + cellSize*cellSize);
		AlignGrid();
	}
}
