/*
 * At Start, reads the piece names from the subclass and lets it initialise, then creates one Image
 * child per name, using the subclass's sprite for that index.
 */
using UnityEngine;
using UnityEngine.UI;

// 拼图界面的基类：按子类给出的名字创建每一块拼图
public abstract class SplicingUIBase : MonoBehaviour
{
    protected string[] bodyDepartment;

    protected abstract void InitPuzzle();

    protected abstract string[] GetPuzzleNames();

    protected abstract string GetLevelFolderName();

    protected abstract Sprite GetPuzzleSprite(int idx);

    protected virtual void Start()
    {
        // The names are read before InitPuzzle, so InitPuzzle can already use bodyDepartment.
        bodyDepartment = GetPuzzleNames();
        InitPuzzle();
        for (int i = 0; i < bodyDepartment.Length; i++)
        {
            GameObject pieceGo = new GameObject(bodyDepartment[i]);
            pieceGo.transform.SetParent(transform, false);
            pieceGo.AddComponent<Image>().sprite = GetPuzzleSprite(i);
        }
    }
}
