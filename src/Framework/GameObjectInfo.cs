/*
 * Stores the transform's local position, rotation and scale when SaveAllCurrentState is called.
 * Only the saved position can be read back, and it is zero until the first save.
 */
using UnityEngine;

// 保存GameObject的状态，用于之后的恢复和计算
public class GameObjectInfo : MonoBehaviour
{
    private Vector3 mSavedLocalPos;
    private Vector3 mSavedLocalEulerAngles;
    private Vector3 mSavedLocalScale;

    public void SaveAllCurrentState()
    {
        mSavedLocalPos = transform.localPosition;
        mSavedLocalEulerAngles = transform.localEulerAngles;
        mSavedLocalScale = transform.localScale;
    }

    public Vector3 GetSavedLocalPos()
    {
        return mSavedLocalPos;
    }
}
