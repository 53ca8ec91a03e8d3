// Stand-in for the LineParticle trail component: it keeps the points and the colour gradient of the
// line it would draw (the line's two ends to begin with).
using System.Collections.Generic;
using UnityEngine;

public class LineParticle : MonoBehaviour
{
    public List<Vector3> m_Points = new List<Vector3> { Vector3.zero, Vector3.zero };
    public List<Vector3> pointVector3 = new List<Vector3>();
    public Gradient m_ColorLine = new Gradient();
}
