/*
 * Shows targeting feedback for a skill area. Trigger enter and exit events keep one list of
 * colliders on the caster's layer (blue) and one of colliders on the other team layer (red). While
 * feedback is enabled, each FixedUpdate moves pooled child markers named SelectionRed or
 * SelectionBlue onto the first affected transforms, hides the markers it does not need, and
 * switches this renderer's texture when any enabled side has a target. StartFeedback clears the
 * lists and hides the markers but leaves feedback switched off; UpdateFeedback sets the layer that
 * sorts colliders into blue or red.
 */
using UnityEngine;
using System.Collections.Generic;
using uLink;

public class NetSkillFeedback : MonoBehaviour {

    private const string BLUE_FEEDBACK_NAME = "SelectionBlue";
    private const string RED_FEEDBACK_NAME = "SelectionRed";

    /// <summary>
    /// Filled in Awake from the child objects; the number of markers caps how many targets on each
    /// side can be shown.
    /// </summary>
    public List<Transform> lstRedFeedback;
    public List<Transform> lstBlueFeedback;
    
    public List<Transform> lstRedAffected;
    public List<Transform> lstBlueAffected;
    
    private int myLayer;
    private int redLayer;
    private int blueLayer;
    private int otherLayer;
    private Transform otherTransform;
    private Transform otherParent;

    private Transform myTransform;
    private int indexBlue;
    private int indexRed;
    public bool enableRed = false;
    public bool enableBlue = false;
    public bool opponentFeedback = false;
    public bool localFeedback = false;
    public bool lineFeedback = false;
    public Texture2D validTargetFeedback;
    /// <summary>
    /// The texture the material had in Awake; it is put back when no enabled side has a target.
    /// </summary>
    private Texture2D standardTargetFeedback;

    public bool enableFeedback;

    private NetSkillEffect[] effects;
    private Material feedbackMaterial;

    public Animation myPivot;
    public Transform myChild;
    public float skillRange;
    private Ray ray;
    private RaycastHit hit;
    private float distance;

    void Awake() {
        myTransform = transform;
        redLayer = LayerMask.NameToLayer("RedSide");
        blueLayer = LayerMask.NameToLayer("BlueSide");
        lstRedFeedback = new List<Transform>();
        lstBlueFeedback = new List<Transform>();
        lstRedAffected = new List<Transform>();
        lstBlueAffected = new List<Transform>();
        foreach (Transform child in myTransform)
        {
            if (child.name == RED_FEEDBACK_NAME) lstRedFeedback.Add(child);
            else if (child.name == BLUE_FEEDBACK_NAME) lstBlueFeedback.Add(child);
        }
        // Without a Renderer, feedbackMaterial stays null and the texture switch in
        // ActivateFeedback is skipped.
        if (GetComponent<Renderer>())
        {
            feedbackMaterial = GetComponent<Renderer>().material;
            standardTargetFeedback = (Texture2D)feedbackMaterial.mainTexture;
        }
    }
    void StartFeedback() {
        lstRedAffected.Clear();
        lstBlueAffected.Clear();
        DeactivateFeedback();
        enableFeedback = true;
    }

    void FixedUpdate() {
        if (enableFeedback) ActivateFeedback();
    }

    void UpdateFeedback(int newLayer) {
        // The caster's layer decides which side is blue (allies) and which red (enemies).
        myLayer = newLayer;
    }
    /// <summary>
    /// An object on myLayer goes to the blue list before the team layers are checked; objects on
    /// any other layer are ignored. List.Add does not look for duplicates.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        otherLayer = other.gameObject.layer;
        otherTransform = other.transform;
        if (otherLayer == myLayer) lstBlueAffected.Add(otherTransform);
        else if (otherLayer == redLayer || otherLayer == blueLayer) lstRedAffected.Add(otherTransform);
    }

    /// <summary>
    /// Remove returns false when the item is absent, so removing from both lists needs no layer
    /// check.
    /// </summary>
    void OnTriggerExit(Collider other) {
        lstRedAffected.Remove(other.transform);
        lstBlueAffected.Remove(other.transform);
    }

    void ActivateFeedback() {
        // Transforms destroyed since they entered count as false, so they are dropped here before
        // the index lookups below.
        lstRedAffected.RemoveAll(t => !t);
        lstBlueAffected.RemoveAll(t => !t);
        for (indexRed = 0; indexRed < lstRedFeedback.Count; indexRed++)
        {
            // Example: with 3 red markers and 2 red targets, markers 0 and 1 sit on those targets
            // and marker 2 is hidden; if enableRed is false, all of them are hidden.
            bool show = enableRed && indexRed < lstRedAffected.Count;
            lstRedFeedback[indexRed].gameObject.SetActive(show);
            if (show) lstRedFeedback[indexRed].position = lstRedAffected[indexRed].position;
    }
        for (indexBlue = 0; indexBlue < lstBlueFeedback.Count; indexBlue++)
        {
            bool show = enableBlue && indexBlue < lstBlueAffected.Count;
            lstBlueFeedback[indexBlue].gameObject.SetActive(show);
            if (show) lstBlueFeedback[indexBlue].position = lstBlueAffected[indexBlue].position;
        }
        // The valid-target texture shows only when an enabled side has at least one target.
        if (feedbackMaterial)
            feedbackMaterial.mainTexture = (enableRed && lstRedAffected.Count > 0) || (enableBlue && lstBlueAffected.Count > 0) ? validTargetFeedback : standardTargetFeedback;
    }

    void DeactivateFeedback() {
        enableFeedback = false;
        foreach (Transform t in lstRedFeedback) t.gameObject.SetActive(false);
        foreach (Transform t in lstBlueFeedback) t.gameObject.SetActive(false);
    }
}
