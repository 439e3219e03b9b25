/*
 * Keeps the chosen table number for other code, reached through the static instance; later
 * MapControllers never replace the first.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public static MapController instance;

    // The chosen table, 1-based.
    public int idMap = 1;

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public int GetIDMap()
    {
        return idMap;
    }
}
