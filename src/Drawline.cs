/*
 * Draws a stroke in the colour colorsirop over the object "блин2" while GetColor.razreshitnalivat
 * is true. A press whose 3D raycast hits "блин2" clears the LineRenderer and starts again. While
 * the button is held and the cursor is within 0.6 world units of blin2, each new cursor point
 * becomes a vertex. Held time adds to timeris, and at 2 seconds it sets the static pancakeDone
 * flag, which DragAndDropIngridient also sets. isLineCollide builds segments from pointsList and
 * tests them with isLinesIntersect and checkPoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class Drawline : MonoBehaviour
{
    LineRenderer line;
    private bool isMousePressed;
    public List<Vector3> pointsList;
    private Vector3 mousePos;
    private struct myLine
    {
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    }
    public GameObject tar, blin2;
    public Ray ray;
    public RaycastHit hit;
    public static bool pancakeDone = false;
    float timeris=0, timedraw=0;
    public static Color32 colorsirop;
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // The LineRenderer is added here, so the scene doesn't have to supply one; sortingOrder 50
        // draws it above sprites with lower orders.
        line = gameObject.AddComponent<LineRenderer>();
        line.material = new Material(Shader.Find("Particles/Alpha Blended Premultiply"));
        line.SetVertexCount(0);
        line.SetWidth(0.1f, 0.1f);
        line.useWorldSpace = true;
        isMousePressed = false;
        pointsList = new List<Vector3>();
        line.sortingOrder = 50;
    }



    void Start()
    {
        // pancakeDone is static, so it is cleared each time this scene starts.
        pancakeDone = false;
    }
    Vector3 blinpos;
    Vector3 mousepos;
    float dist;
    void Update()
    {
        blinpos = new Vector3(blin2.transform.position.x,blin2.transform.position.y,-10);
        mousepos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        // This is a 3D distance: blinpos has z fixed at -10, so the 0.6 limit also depends on the
        // z of the converted mouse point.
        dist = Vector3.Distance(Camera.main.ScreenToWorldPoint(mousepos), blinpos);
        timedraw += Time.deltaTime;
        if (GetColor.razreshitnalivat == true)
          {

            line.SetColors(colorsirop, colorsirop);
            if (dist >= 0.6)
            {
                // Leaving the 0.6 radius ends the stroke; coming back needs a new press on
                // "блин2".
                isMousePressed = false;
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Physics.Raycast only hits 3D colliders, so "блин2" needs one to start a
                    // stroke.
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject.name == "блин2")
                        {
                            isMousePressed = true;
                            // A new press on the pancake starts a new line: the rendered one and its
                            // points are cleared.
                            pointsList.Clear();
                            line.SetVertexCount(0);
                            line.SetColors(colorsirop, colorsirop);
                        }
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    isMousePressed = false;
                }
                if (isMousePressed)
                {
                    timeris += Time.deltaTime;
                    // timeris is not reset here, so held time adds up across strokes: holds of 0.8
                    // s each reach 2 s during the third hold.
                    if (timeris >= 2)
                    {
                        pancakeDone = true;
                    }
                    mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    mousePos.z = 0;
                    // Exact equality skips only frames where the world point did not change; each
                    // new point adds one vertex to the end of the line.
                    if (!pointsList.Contains(mousePos))
                    {
                        pointsList.Add(mousePos);
                        line.SetVertexCount(pointsList.Count);
                        line.SetPosition(pointsList.Count - 1,pointsList[pointsList.Count - 1]);
                        line.SetColors(colorsirop, colorsirop);
                    }

                }
            }
        }
    }
    bool isLineCollide()
    {
        // Fewer than two points form no segment, so the result is false.
        if (pointsList.Count < 2)
            return false;

        int len = pointsList.Count - 1;
        myLine[] tempMyLineArr = new myLine[len];
        if (len > 1)
        {
            for (int i = 0; i < len; i++)
            {
                tempMyLineArr[i].StartPoint = pointsList[i];
                tempMyLineArr[i].EndPoint = pointsList[i + 1];
            }
        }

        for (int i = 0; i < len - 1; i++)
        {
            myLine currLine;
            currLine.StartPoint = pointsList[pointsList.Count - 2];
            currLine.EndPoint = pointsList[pointsList.Count - 1];
            if (isLinesIntersect(tempMyLineArr[i], currLine))
                return true;
        }
        return false;
    }
    bool checkPoints(Vector3 pointA, Vector3 pointB)
    {
        return ((pointA.x == pointB.x) && (pointA.y == pointB.y));
    }
    bool isLinesIntersect(myLine L1, myLine L2)
    {
        // Segments that share an endpoint in x and y give false; otherwise the result is true when
        // their x and y extents overlap.
        if (checkPoints(L1.StartPoint, L2.StartPoint) || checkPoints(L1.StartPoint, L2.EndPoint) ||
           checkPoints(L1.EndPoint, L2.StartPoint) || checkPoints(L1.EndPoint, L2.EndPoint))
        {
            return false;
        }

        return (Mathf.Max(L1.StartPoint.x, L1.EndPoint.x) >= Mathf.Min(L2.StartPoint.x, L2.EndPoint.x) &&
             Mathf.Max(L2.StartPoint.x, L2.EndPoint.x) >= Mathf.Min(L1.StartPoint.x, L1.EndPoint.x) &&
             Mathf.Max(L1.StartPoint.y, L1.EndPoint.y) >= Mathf.Min(L2.StartPoint.y, L2.EndPoint.y) &&
             Mathf.Max(L2.StartPoint.y, L2.EndPoint.y) >= Mathf.Min(L1.StartPoint.y, L1.EndPoint.y));
    }
}
