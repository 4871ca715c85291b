/*
 * Keeps the most recently awoken controller in a static Instance.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public CoinsOffersPanel ref_coinsOfferPanel;
    public SoundController soundController;
    public StoreManager storeManager;

    void Awake()
    {
        Instance = this;
    }
}
