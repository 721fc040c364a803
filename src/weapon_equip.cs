/*
 * Switches one weapon between a carried and a held version, both chosen by the same index from
 * game_data, so Carried_Weapon and weapons_obj must line up entry for entry.
 */
using UnityEngine;

public class weapon_equip : MonoBehaviour
{
	public GameObject[] Carried_Weapon;
	private int weapon_no_to_equip  = 0;
	public GameObject[] weapons_obj;
    // Start is called before the first frame update
    void Start()
    {
		weapon_no_to_equip = game_data.Instance.get_ist_weapon_no();
		Carried_Weapon[weapon_no_to_equip].SetActive(true);
		// Start hides every held weapon, so only the carried one shows until Show_The_Weapon is
		// called.
		foreach(GameObject weapon in weapons_obj)
		{
			weapon.SetActive(false);
		}
    }
    public void Show_The_Weapon()
    {
		Carried_Weapon[weapon_no_to_equip].SetActive(false);
		weapons_obj[weapon_no_to_equip].SetActive(true);


    }
    public void Hide_Weapon()
    {
		Carried_Weapon[weapon_no_to_equip].SetActive(true);
		weapons_obj[weapon_no_to_equip].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
