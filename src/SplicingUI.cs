/*
 * Feeds puzzle data to SplicingUIBase. The names come from a list supplied through SetPuzzleNames,
 * and sprites are loaded from Resources under the Level1/Image/Splicing folder.
 */
using System.Collections.Generic;
using UnityEngine;

public class SplicingUI : SplicingUIBase
{
    private List<string> puzzleNames;

    protected override void InitPuzzle()
    {
        
    }

    public void SetPuzzleNames(List<string> pPuzzleNames){
        puzzleNames = pPuzzleNames;
    }

    protected override string[] GetPuzzleNames()
    {
        // SetPuzzleNames must be called before this, since the list is used directly.
        return puzzleNames.ToArray();
    }

    protected override string GetLevelFolderName()
    {
        return "Level1";
    }

    private void SetHairPosition()
    {
    }


    private Sprite GetPuzzleSprite(string puzzleName)
    {
        Sprite result = null;
        string commonPath = GetLevelFolderName();
        commonPath += "/Image/Splicing/";

        commonPath += puzzleName;
        result = Resources.Load<Sprite>(commonPath);

        return result;
    }

    protected override Sprite GetPuzzleSprite(int idx)
    {
        Sprite result = null;
        string commonPath = GetLevelFolderName();
        commonPath += "/Image/Splicing/";

        // The index selects a name from bodyDepartment. Resources.Load returns null if no sprite
        // exists at the resulting path.
        commonPath += bodyDepartment[idx];
        result = Resources.Load<Sprite>(commonPath);

        return result;
    }
}
