/*
 * Spawns prefab decorations with a given sprite under matching parents and clears them; a shared
 * counter gives each spawn except index 3 a rising sorting order, so later ones draw on top.
 */
using UnityEngine;

public class DecorationController : MonoBehaviour
{
    public static DecorationController Instance;
    public GameObject[] DecorationPrefabs;
    public Transform[] ParentTrans;

    private int counter = 1;

    private void Awake()
    {
        Instance = this;
    }

    public void SpawnDecoration (int index , Sprite sprite )
    {
       GameObject decoration= Instantiate(DecorationPrefabs[index], ParentTrans[index]);
        decoration.GetComponent<SpriteRenderer>().sprite = sprite;
        // Index 3 stays at order 0, beneath the others, which get 1, 2, 3 in spawn order.
        if (index == 3) decoration.GetComponent<SpriteRenderer>().sortingOrder = 0;
        else {
            decoration.GetComponent<SpriteRenderer>().sortingOrder =counter;
            counter++;
        }
           
     
    }

    public void ClearDecoration ()
    {
        foreach (var item in ParentTrans)
        {
            for (int i = 0; i < item.childCount; i++)
            {
                Destroy(item.GetChild(i).gameObject);
          
            }
        }
        // The first spawn after clearing gets order 1 again.
        counter = 1;
    }
}
