using UnityEngine;

public class SortingOrder : MonoBehaviour
{

    public int sortingOrder;

    // Use this for initialization
    void Start()
    {
        // A nested Canvas ignores its own sortingOrder unless overrideSorting is set.
        GetComponent<Canvas>().overrideSorting = true;
        GetComponent<Canvas>().sortingOrder = sortingOrder;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
