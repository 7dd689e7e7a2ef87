using System.Collections.Generic;
using UnityEngine;

// 描线的引导点，按顺序排列
public class LineChecker : MonoBehaviour
{
    public List<Transform> drawPoints = new List<Transform>();
    // 为true时不需要拖动画笔也会描线
    public bool autoMove = false;
}
