/*
 * On each click sent through the required button, flips the active state of every listed object on
 * its own.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class ObjectToggle : MonoBehaviour
{
    #region Private variables
    [SerializeField]
    private GameObject[] objects;
    #endregion

    #region MonoBehaviour
    private void OnClick()
    {
        foreach(GameObject obj in objects)
        {
            obj.SetActive(!obj.activeSelf);
        }
    }
    #endregion
}
