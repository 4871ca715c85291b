using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public void addCoins(int coins)
    {
        // Kept in PlayerPrefs so the player's dollars last between runs.
        PlayerPrefs.SetInt("Dollars", PlayerPrefs.GetInt("Dollars", 0) + coins);
    }
}
