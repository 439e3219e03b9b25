using UnityEngine;

public class MoneyController : MonoBehaviour
{
    public static MoneyController instance;

    private void Awake()
    {
        MakeInstance();
    }

    /// <summary>
    /// The first controller created is kept as the shared instance; later ones do not replace it.
    /// </summary>
    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The balance saved on the device; 1000 while nothing is saved.
    /// </summary>
    public int GetMoneyFromDevice()
    {
        return PlayerPrefs.GetInt("money", 1000);
    }

    /// <summary>
    /// Adds the change, a win positive and a loss negative, to the saved balance.
    /// </summary>
    public void SetMoneyToDevice(int _money)
    {
        PlayerPrefs.SetInt("money", GetMoneyFromDevice() + _money);
    }
}
