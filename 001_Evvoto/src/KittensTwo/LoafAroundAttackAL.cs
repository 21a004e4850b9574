/*
 * Runs the loaf-around move: Run plays the animation, and the public LoafAroundAL_Transform puts a
 * glowing bread effect on the kitten, heals it twice, stuns it, then after 1.05 s removes the
 * bread and returns to idle.
 */
using UnityEngine;
using System.Collections;


namespace Evvoto.KittensTwo
{
public class LoafAroundAttackAL : KittenAnimationLogic
{
    private const string CONST_BreadMeshStr = "Bread";

    private GameObject LoafAroundBread { get; set; }
    private MeshDefinition BreadMesh { get; set; }

    private StunBE StunBE { get; set; }

    public override void Run()
    {
        base.Run();

        // Clears bread left from an earlier run before the animation starts; this also plays a
        // puff of smoke.
        RemoveBread();
        KittenView.SetRotationTarget(KittenView.OriginalRot);
        Animator.CrossFade("Loaf Around", 0.05f);
    }

    public void LoafAroundAL_Transform()
    {
        CreateBread();
        StartCoroutine(PoseWithBread());
    }

    private IEnumerator PoseWithBread()
    {
        yield return new WaitForSeconds(1.05f);
        RemoveBread();

        StartCoroutine(ReturnToIdle(0.4f));
    }

    private void CreateBread()
    {
        // A heal of the full total hit points, separate from the scaled heal in AddEffects.
        Kitten.Heal(Kitten.TotalHitPoints);
        SoundPlayer.PlaySound(SoundIdentifier.TRANSFORM_1);
        SoundPlayer.PlaySound(SoundIdentifier.RECOVERY_2);

        LoafAroundBread = CreateEffect("Loaf Around Bread");

        ParticleControl loafRegenParticle = CreateControlledParticle("Buff Regen");
        loafRegenParticle.SetPosition(KittenView.OriginalPos);
        loafRegenParticle.Play();

        FXPool.PlayPuffOfSmoke(KittenView.OriginalPos + Vector3.up * 3);

        Renderer mesh = KittenView.GetMeshRenderer(CONST_BreadMeshStr, LoafAroundBread.transform);
        // The bread gets a toon opaque material with the default toon colours, then glows green
        // for 0.75 s in step with the kitten's own glow.
        BreadMesh = new MeshDefinition(mesh, GetEffectTexture("Loaf Around Bread"), MeshMaterialType.TOON_OPAQUE);
        BreadMesh.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour,
            Constants.ColourSettings.ToonDefault.ShadowColour,
            Constants.ColourSettings.ToonDefault.HighlightColour);

        GlowColour breadGlowColour = GlowColour.GREEN;
        float breadGlowDuration = 0.75f;

        GlowFX breadGlow = LoafAroundBread.AddComponent<GlowFX>();
        breadGlow.Run(BreadMesh, 0);
        breadGlow.RunGlow(breadGlowColour, breadGlowDuration);

        KittenView.Glow(breadGlowColour, breadGlowDuration);

        // Parented to the kitten with zero local offset and rotation and unit scale, so it sits on
        // the kitten and moves with it.
        LoafAroundBread.transform.SetParent(KittenView.transform);
        LoafAroundBread.transform.localPosition = Vector3.zero;
        LoafAroundBread.transform.localEulerAngles = Vector3.zero;
        LoafAroundBread.transform.localScale = new Vector3(1, 1, 1);

        AddEffects();
    }

    private void AddEffects()
    {
        // The second heal is scaled by the ultimate multiplier and cast to uint, which truncates:
        // 100 hit points × 1.5 heals 150, and 99 × 1.25 heals 123.
        Kitten.Heal((uint)(Kitten.TotalHitPoints * Kitten.UltimateMultiplier));

        // The stun is applied to this kitten itself, with the value 2.
        StunBE = new StunBE(Kitten, 2u);
        Kitten.AddEffect(StunBE);
    }

    public void RemoveBread()
    {
        Destroy(LoafAroundBread);
        FXPool.PlayPuffOfSmoke(KittenView.OriginalPos + Vector3.up * 3);
    }
}
}
