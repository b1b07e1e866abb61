/*
 * Places a passenger on the first child seat not yet marked taken, moves it there, parents it to
 * that seat and marks the seat. Once every seat is marked, further calls do nothing.
 */
using UnityEngine;

public class SeatsScript : MonoBehaviour
{
    /// <summary>
    /// One mark per child slot; 1 once taken.
    /// </summary>
    int[] free = new int[3];

    public void Seat(Transform pas)
    {
        // Resize keeps the existing marks and adds zeroed ones for any new children.
        System.Array.Resize(ref free, transform.childCount);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (pas != null && free[i] == 0)
            {
                pas.position = transform.GetChild(i).position;
                pas.SetParent(transform.GetChild(i));
                free[i] = 1;
                break;
            }
        }
    }
}
