using UnityEngine;

public class Weapon_Selection_Env : MonoBehaviour
{
	public GameObject[] weapons;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	
	public void make_charater_on(int id)
	{
		// Turning every weapon off first leaves only the chosen one shown; id must be a valid
		// index.
		foreach(GameObject weapon in weapons)
		{
			weapon.SetActive(false);
		}
		weapons[id].SetActive(true);
	}
	
	public void make_allcharater_off()
	{
		foreach(GameObject weapon in weapons)
		{
			weapon.SetActive(false);
		}
	}
	
}
