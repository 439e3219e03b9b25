/*
 * Flips a card between its back and its face by rotating it edge-on over 0.1 seconds, swapping the
 * sprite, then rotating it back. LoadImage first saves the current sprite as the back. UnLoadImage
 * restores that saved sprite, so LoadImage must have run first.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public Image image;
    public int material;
    public int number;
    public Vector3 rotation;

    private Sprite backSprite;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void LoadImage()
    {
        StartCoroutine(ienum_LoadImage());
    }

    private IEnumerator ienum_LoadImage()
    {
        backSprite = image.sprite;

        rotation = transform.localRotation.eulerAngles;

        // The z angle is kept so a card that is tilted in the plane keeps its tilt through the
        // flip.
        transform.DOLocalRotate(new Vector3(0, 90, rotation.z), 0.1f);
        yield return new WaitForSeconds(0.1f);
        // Jumping from 90 to 270 keeps the card edge-on, so the turn back to 0 seems to continue
        // in the same direction.
        transform.localRotation = Quaternion.Euler(new Vector3(0, 270, rotation.z));
        // For example, number 12 and material 3 load "Cards/123".
        image.sprite = Resources.Load("Cards/" + number.ToString() + material.ToString(), typeof(Sprite)) as Sprite;
        transform.DOLocalRotate(new Vector3(0, 0, rotation.z), 0.1f);
    }

    public void UnLoadImage()
    {
        StartCoroutine(ienum_UnLoadImage());
    }

    private IEnumerator ienum_UnLoadImage()
    {

        rotation = transform.localRotation.eulerAngles;

        transform.DOLocalRotate(new Vector3(0, 90, rotation.z), 0.1f);
        yield return new WaitForSeconds(0.1f);
        transform.localRotation = Quaternion.Euler(new Vector3(0, 270, rotation.z));
        image.sprite = backSprite;
        transform.DOLocalRotate(new Vector3(0, 0, rotation.z), 0.1f);
    }
}
