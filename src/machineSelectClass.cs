/*
 * Spaces its children widthApartItems apart along x, then eases itself toward a shared scroll
 * target at 20 units per second. It pauses while a child is focused or while the target's y
 * differs from the starting y.
 */
using UnityEngine;


public class machineSelectClass : MonoBehaviour
{


    public float widthApartItems;

    float baseY;

    public static int activePage;
    /// <summary>
    /// These fields are static, so every instance shares them and any code can read or set them.
    /// </summary>
    public static bool childIsFocused;

    float speedOfCentering = 20;

    public static Vector3 finalScrollPosition;

    void Start()
    {
        baseY = transform.localPosition.y;

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);

            Vector3 pos = child.localPosition;
            // For example, a spacing of 5 puts the children at x 0, 5 and 10.
            pos.x = i * widthApartItems;
            child.localPosition = pos;
        }

        finalScrollPosition = transform.localPosition;
    }

    void Update()
    {

        if (!childIsFocused && finalScrollPosition.y == baseY)
        {
            float step = speedOfCentering * Time.deltaTime;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, finalScrollPosition, step);
        }

    }
}
