// Stand-in for the ads and in-app billing service that sits on the object tagged "ads_obj".
// Ads only log their request. Every purchase answers unpaid: nothing is bought and no callback is
// sent. Only a test's own call may set answers_paid; then the unlock purchases call back as the store
// would.
using UnityEngine;

public class ads_billing : MonoBehaviour
{
	public bool answers_paid;
	public int ads_shown;
	public string last_request;
	GameObject callback_object;

	void start_ad() { show("start_ad"); }
	void start_ad_dev() { show("start_ad_dev"); }
	void get_callback_gameobject(GameObject callback) { callback_object = callback; }
	void get_values_of_coins() { }
	void buy_remove_ads() { buy("buy_remove_ads", null); }
	void buy_unlock_all_episodes() { buy("buy_unlock_all_episodes", "purchased_complete_unlock_episode"); }
	void buy_unlock_all_characters() { buy("buy_unlock_all_characters", "purchased_complete_unlock_characters"); }
	void buy_unlock_all_characters_special() { buy("buy_unlock_all_characters_special", "purchased_complete_unlock_characters_special_offer"); }
	void buy_cash_pack_1() { buy("buy_cash_pack_1", null); }
	void buy_cash_pack_2() { buy("buy_cash_pack_2", null); }
	void buy_cash_pack_3() { buy("buy_cash_pack_3", null); }
	void buy_cash_pack_4() { buy("buy_cash_pack_4", null); }
	void buy_cash_pack_5() { buy("buy_cash_pack_5", null); }
	void buy_cash_pack_6() { buy("buy_cash_pack_6", null); }
	void buy_cash_pack_7() { buy("buy_cash_pack_7", null); }
	void buy_cash_pack_8() { buy("buy_cash_pack_8", null); }

	void show(string request)
	{
		ads_shown++;
		last_request = request;
		Debug.Log("ads: " + request);
	}

	void buy(string request, string on_paid)
	{
		last_request = request;
		Debug.Log("billing: " + request + (answers_paid ? " paid" : " unpaid"));
		if (answers_paid && on_paid != null && callback_object != null)
			callback_object.SendMessage(on_paid);
	}
}
