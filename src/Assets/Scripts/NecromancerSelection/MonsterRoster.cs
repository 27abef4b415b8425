/*
 * Rebuilds a UI list of monsters under Roster: LoadRoaster clears it, then adds one
 * RosterItemPrefab copy per monster, each set up through its ZombieRosterItem with the
 * IsForWorkScene flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterRoster : MonoBehaviour
{

    public GameObject RosterItemPrefab;
    public GameObject Roster;

    public bool IsForWorkScene;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadRoaster(List<Monster> RosterOfMonsters)
    {
        // Destroy takes effect at the end of the frame, so deleting children inside this loop does
        // not skip any.
        foreach (Transform child in Roster.transform)
        {
            Destroy(child.gameObject);

        }


        foreach (Monster ThisMonster in RosterOfMonsters)
        {
             AddMonsterToRoster(ThisMonster, IsForWorkScene);

        }

    }


    public void AddMonsterToRoster(Monster ThisMonster, bool IsWorkScene)
    {
        GameObject thisRosterItem = Instantiate(RosterItemPrefab);
        // Passing false keeps the prefab's local layout instead of its world position.
        thisRosterItem.transform.SetParent(Roster.transform, false);

        thisRosterItem.GetComponent<ZombieRosterItem>().InitRoster(ThisMonster, IsWorkScene);
    }

    public void CloseRoster()
    {
        this.gameObject.SetActive(false);

    }
}
