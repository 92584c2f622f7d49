/*
 * Static access point that looks up a monster by index through MixManager and opens or closes the
 * shared character information panel for it.
 */
using UnityEngine;

public class CharacterSelectionManager : MonoBehaviour
{

    public static CharacterSelectionManager Instance;

    public CharacterInformationPanel chrInfoPanel;

    void Awake()
    {
        Instance = this;
    }

    public void SetOnCharacterInformationPanel( int index)
    {

        Monster mob = MixManager.Instance.ReturnCorrectMob(index);
        chrInfoPanel.DoActive(mob);

    }

    public void SetOffCharacterInformationPanel( )
    {
        chrInfoPanel.DoDeactive();
    }

}
