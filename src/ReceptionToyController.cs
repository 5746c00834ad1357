/*
 * Reports a click on this object to the reception scene, passing its ToyType.
 */
using UnityEngine;

public class ReceptionToyController : MonoBehaviour
{
    public ToyType ToyType;
    public void OnMouseUpAsButton()
    {
        ReceptionSceneController.instance.ClickOnToy(ToyType);
    }
}
