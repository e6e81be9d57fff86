/*
 * Runs a timed buff. ActivateSkill plays the rage clip and schedules Finished after
 * timeToFinish[indexSkill]. Once timeToEffect has passed, Update calls SkillPass1, which puts the
 * skin-matched effect texture on the hero model, shows FX, scales it up with iTween and applies
 * the buff. Finished copies the original texture back from the material saved in StartMe, hides FX
 * and resets.
 */
using UnityEngine;

public class OrcPossession : MonoBehaviour {

    #region Private Consts
    private const string RAGE = "rage";
    private const string MAIN_TEX = "_MainTex";
    private const string ACTIVATE = "Activate";
    private const string FROM = "from";
    private const string TO = "to";
    private const string TIME = "time";
    private const string ON_UPDATE = "onupdate";
    private const string UPDATE_SCALE = "UpdateScale";
    private const string EASY_TYPE = "easytype";
    private const string ON_COMPLETE = "oncomplete";
    private const string FINISHED = "Finished";
    #endregion

    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    #endregion

    #region Public Fields
    public GameObject FX;
    public float[] timeToFinish;
    public float timeToEffect;
    public float[] cooldown;
    public float effectScallingTime;
    public float effectScallingProportion;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START

    private Material standardTexture;
    /// <summary>
    /// Indexed by the hero's skinIndex, so it needs an entry for every skin.
    /// </summary>
    public Material[] effectTexture;

    private bool did;
    private AttributesController heroAttributes;
    private Transform heroGraphics;
    // Skill Info -> END
    private Animation animator;
    /// <summary>
    /// Lets ResetScript run once per activation; ActivateSkill clears it.
    /// </summary>
    private bool reseted = false;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion
    #region Private Methods -> Process Skill
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        heroAttributes = hero.GetComponent<AttributesController>();
        heroGraphics = heroAttributes.characterModel.transform;
        // A copy is taken, so it keeps the original _MainTex after SetTexture changes the live
        // material in SkillPass1.
        standardTexture = new Material(heroGraphics.renderer.material);
        animator = hero.animation;
        bStarted = true;
	}

    public void ActivateSkill(int indexSkill) {
        if (!bStarted) StartMe();
        heroAttributes.SetCooldown(System.Array.IndexOf(heroAttributes.skillController.skills, skill), cooldown[indexSkill]);
        animator.Play(RAGE);
        timeToSkill = 0;
        did = reseted = false;
        isUsed = true;
        // Finished runs on Unity's invoke timer, separate from the timeToSkill counter that Update
        // uses.
        Invoke(FINISHED, timeToFinish[indexSkill]);
    }
    #endregion

    #region Private Methods -> SkillPass
    private void UpdateScale(Vector3 newScale) {
        FX.transform.localScale = newScale;
	}

	public void SkillPass1() {
        did = true;
        heroGraphics.renderer.material.SetTexture(MAIN_TEX, effectTexture[heroAttributes.skinIndex].GetTexture(MAIN_TEX));
        FX.SetActive(true);
        // Example: with effectScallingProportion 1.5, the FX grows from (1,1,1) to (1.5,1.5,1.5)
        // over effectScallingTime.
        iTween.ValueTo(gameObject, iTween.Hash(FROM, Vector3.one, TO, Vector3.one * effectScallingProportion, TIME, effectScallingTime, ON_UPDATE, UPDATE_SCALE, EASY_TYPE, iTween.EaseType.easeOutBack));
        SkillPass2();
    }

    public void SkillPass2() {
        skill.ApplyEffectBuff();
    }

    void Finished() {
        heroGraphics.renderer.material.SetTexture(MAIN_TEX, standardTexture.GetTexture(MAIN_TEX));
        FX.SetActive(false);
        ResetScript();
    }
    #endregion

    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!did && timeToSkill >= timeToEffect) SkillPass1();
    }
    #endregion

    #region Private Methods -> Animation
    /// <summary>
    /// CancelInvoke drops a pending Finished if the reset happens early, so a late Finished cannot
    /// restore the texture during a later cast.
    /// </summary>
    private void ResetScript() {
        if (reseted) return;
        reseted = true;
        isUsed = false;
        CancelInvoke(FINISHED);
    }
    #endregion
}
