/*
 * Runs the light saber ultimate after the base move-and-attack approach: EndMoveAndAttack starts
 * the slash animation and creates the saber on the right front foot bone, and BeamUpdate moves the
 * beam scale toward BeamScaleTarget every frame. The public Swing, Hit and Finish methods play
 * sounds and apply damage. Finish waits 0.3 s, then RemoveLightSaber sets the target to 0, so
 * BeamUpdate shrinks the beam, destroys the saber and stops itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{

public class LightSaberAttackAL : MoveAndAttackAnimationLogic
{
    private const string LightSaberBeamMeshStr = "lightSaber_Beam";

    private const string ROUTINE_BEAM_UPDATE = "BeamUpdate";


    private GameObject LightSaber { get; set; }
    private Renderer LightSaberBeam { get; set; } 
    private float BeamScale { get; set; }
    private float BeamScaleTarget { get; set; }
    private float GrowSpeed { get; set; }

    private TrailFX Trail { get; set; }

    public void LightSaberSwing()
    {
        SoundPlayer.PlaySound(SoundIdentifier.LIGHT_SABER_SLASH);
    }

    /// <summary>
    /// hitType 1 is the finishing blow: the multiplier is raised by half (2 becomes 3) and the
    /// final-hit flag is set. 0 gets the basic hit effect, and any other value gets the heavy
    /// effect, but only 1 gets the bonus.
    /// </summary>
    public void LightSaberHit(int hitType)
    {
        float multiplier = Kitten.UltimateMultiplier;
        bool isFinalHit = false;

        if(hitType == 1)
        {
            multiplier *= 1.5f;
            isFinalHit = true;
        }

        EnemyView.HitAnimationType = HitAnimationType.Default;
        Kitten.DoMagicalAttackTo(EnemyKitten, multiplier, isFinalHit);

        SoundPlayer.PlaySound(SoundIdentifier.LIGHT_SABER_HIT);
        EnemyView.LookAt(transform.position);

        if(hitType == 0)
        {
            FXPool.PlayBasicHit(EnemyView);
        }
        else
        {
            FXPool.PlayHeavyHit(EnemyView);
        }
    }

    public void LightSaberFinish()
    {
        BattleView.LightenStage(0.75f);
        StartCoroutine(FinishDelay());
    }

    /// <summary>
    /// Values for the base class's move-and-attack properties.
    /// </summary>
    protected override float TargetDistanceDecimal { get { return 1; } }

    protected override float MovingTime { get { return 0.6f; } }

    protected override float WaitingTime { get { return 0.3f; } }

    protected override float DashDustTime { get { return 0.6f; } }

    protected override float AttackRange { get { return 10; } }

    protected override void EndMoveAndAttack()
    {
        base.EndMoveAndAttack();

        KittenView.SetExpression(ExpressionType.ANGRY);
        Animator.CrossFade("Light Saber Slash", 0.075f);

        // The beam grows at 6 per second, reaching its full length of 1 in about 0.17 s.
        GrowSpeed = 6;
        CreateLightSaber();

        BattleView.HighlightKitten(KittenView);
        BattleView.DarkenStage(0.375f);
    }

    private IEnumerator FinishDelay()
    {
        yield return new WaitForSeconds(0.3f);

        RemoveLightSaber();
        StartCoroutine(ReturnToIdle(0.47f));
    }

    private void CreateLightSaber()
    {
        LightSaber = CreateEffect("Light Saber");
        var bone = transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_R/BONE_leg_FR_0/BONE_leg_FR_1/BONE_foot_FR");
        LightSaber.transform.SetParent(bone.transform);
        LightSaber.transform.localPosition = new Vector3(-.64f, 0, -.27f);
        LightSaber.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
        LightSaber.transform.localEulerAngles = new Vector3(0, 180, 90);

        LightSaberBeam = GetMeshRenderer(LightSaberBeamMeshStr, LightSaber.transform);
        // BeamScale is still 0 here, so the beam starts with zero length along y.
        DisplayBeamScale();
        Trail = LightSaber.transform.Find("Trail").GetComponent<TrailFX>();

        BeamScaleTarget = 1;

        SoundPlayer.PlaySound(SoundIdentifier.LIGHT_SABER_ON);
        StartCoroutine(ROUTINE_BEAM_UPDATE);
    }

    private void DisplayBeamScale()
    {
        LightSaberBeam.transform.localScale = new Vector3(1, BeamScale, 1);
    }

    private IEnumerator BeamUpdate()
    {
        while(true)
        {
            // MoveTowards lands exactly on the target, so these equality tests work. Once scale
            // and target are both 0, the saber is destroyed and the routine is stopped by the name
            // it was started with.
            if(BeamScale != BeamScaleTarget)
            {
                BeamScale = Mathf.MoveTowards(BeamScale, BeamScaleTarget, Time.deltaTime * GrowSpeed);
                DisplayBeamScale();

                bool destroy = (BeamScale == 0 && BeamScaleTarget == 0);
                if(destroy)
                {
                    Destroy(LightSaber.gameObject);
                    StopCoroutine(ROUTINE_BEAM_UPDATE);
                }
            }

            yield return null;
        }
    }

    private void RemoveLightSaber()
    {
        // The trail and its trailObj are destroyed at once, while the beam shrinks at 11 per
        // second and reaches 0 in about 0.09 s.
        Destroy(Trail.trailObj.gameObject);
        Destroy(Trail.gameObject);

        GrowSpeed = 11;
        BeamScaleTarget = 0;
    }


}
}
