using UnityEngine;
using System.Collections.Generic;
using uLink;

/// <summary>
/// Shows red and blue selection markers on the targets a skill would hit.
/// </summary>
public class NetSkillFeedback : MonoBehaviour {

    /// <summary>
    /// These names must match objects in the scene or prefab. A change here without one there
    /// silently drops the feedback.
    /// </summary>
    private const string BLUE_FEEDBACK_NAME = "SelectionBlue";
    private const string RED_FEEDBACK_NAME = "SelectionRed";

    public List<Transform> lstRedFeedback;
    public List<Transform> lstBlueFeedback;
    
    public List<Transform> lstRedAffected;
    public List<Transform> lstBlueAffected;
    
    /// <summary>
    /// Layer numbers are held as ints so trigger colliders can be sorted into red, blue or other.
    /// </summary>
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
    }
    void StartFeedback() {
    }

    /// <summary>
    /// Unity calls this on the physics step, so it stays in line with the trigger callbacks.
    /// </summary>
    void FixedUpdate() {
    }

    void UpdateFeedback(int newLayer) {
    }
    /// <summary>
    /// OnTriggerEnter and OnTriggerExit are Unity messages and need a trigger collider on this
    /// object. Enter and exit must stay paired so the affected lists stay consistent.
    /// </summary>
    void OnTriggerEnter(Collider other) {
    }

    void OnTriggerExit(Collider other) {
    }

    void ActivateFeedback() {
    }

    void DeactivateFeedback() {
    }
}
