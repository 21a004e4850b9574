/*
 * Runs the laser-eyes ultimate: Run starts the animation and builds the beam, scorch trail and
 * particle objects at zero alpha, and LaserEyesFire (public, not called inside this class)
 * attaches them to the head bone and starts the beam coroutines. UpdateBeam sweeps a ground point
 * along LaserBeamDir's right axis, stretching the end bones and the scorch trail behind it, and
 * near the far side starts FadeOutBeam and GroundExplodeUpdate. GroundExplodeUpdate fires six
 * explosions along the trail, flings enemies it passes, stops UpdateBeam and starts FadeOutTrail,
 * which leads to RemoveAllDelay and RemoveAll. The Setup methods must run before LaserEyesFire,
 * since the coroutines share their lists and the two alpha properties.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{

public class LaserEyesAttackAL : KittenAnimationLogic
{
    /// <summary>
    /// Coroutine names passed to StartCoroutine(string) so that FadeOutBeam and GroundExplodeUpdate
    /// can stop the same routines with StopCoroutine(string).
    /// </summary>
    private const string ROUTINE_TEXTURE_OFFSET = "UpdateTextureOffset";
    private const string ROUTINE_UPDATE_BEAM = "UpdateBeam";

    /// <summary>
    /// The left bone is always added before the right one, so index 0 is left and 1 is right in
    /// every bone list, matching boneDir[0] = -1 and boneDir[1] = 1 in LaserEyesFire and
    /// UpdateBeam.
    /// </summary>
    private const string LaserBeamBaseBoneLeft = "L_0";
    private const string LaserBeamBaseBoneRight = "R_0";

    private const string LaserBeamEndBoneLeft = "L_1";
    private const string LaserBeamEndBoneRight = "R_1";

    private const string LaserBeamBurnBoneLeft = "L";
    private const string LaserBeamBurnBoneRight = "R";

    private const string LaserBeamMeshStr = "laserBeam";
    private const string LaserBeamBurnMeshStr = "laserBeamTrail";

    /// <summary>
    /// Used only for its rotation: its yaw is set to the kitten's original rotation, and its right
    /// and up axes give the sweep direction, the spark tilt and the explosion line.
    /// </summary>
    private GameObject LaserBeamDir { get; set; }
    private GameObject LaserBeam { get; set; }
    private GameObject LaserBeamBurn { get; set; }
    private Renderer LaserBeamMesh { get; set; }
    /// <summary>
    /// Both alphas start at 0, so the Display calls in Run leave the beam and trail invisible until
    /// the fade-in and the ground impact raise them.
    /// </summary>
    private float LaserBeamAlpha { get; set; }

    private List<Transform> LaserBeamBaseBones { get; set; }
    private List<Transform> LaserBeamEndBones { get; set; }

    private Renderer LaserBeamBurnMesh { get; set; }
    private float LaserBeamBurnAlpha { get; set; }
    private List<Transform> LaserBeamBurnBones { get; set; }

    /// <summary>
    /// Two glows and two sparks, one per eye, and six ground explosions; UpdateBeam indexes Spark
    /// by end bone, so Spark needs at least as many entries as LaserBeamEndBones.
    /// </summary>
    private List<ParticleSystem> EyeGlow { get; set; }
    private List<ParticleSystem> Spark { get; set; }
    private List<ParticleSystem> GroundExplosion { get; set; }

    public override void Run()
    {
        base.Run();

        Animator.CrossFade("Laser Eyes", 0.05f);
        KittenView.SetRotationTarget(KittenView.OriginalRot);

        // The setup calls must come before the Display calls, which read the renderers these
        // methods fetch.
        SetupLaserBeam();
        SetupLaserBeamBurn();

        SetupEyeGlow();
        SetupGroundSpark();
        SetupGroundExplosions();


        DisplayLaserBeamAlpha();
        DisplayLaserBeamBurnAlpha();

        BattleView.HighlightKitten(KittenView);
        BattleView.DarkenStage(0.75f);
    }

    private void SetupLaserBeam()
    {
        // A plain object with no mesh; only its transform is used, and RemoveAll destroys it.
        LaserBeamDir = new GameObject("Beam Dir");

        LaserBeam = CreateEffect("Laser Beam");

        //BASES
        LaserBeamBaseBones = new List<Transform>();
        LaserBeamBaseBones.Add(GetBoneTransform(LaserBeamBaseBoneLeft, LaserBeam.transform));
        LaserBeamBaseBones.Add(GetBoneTransform(LaserBeamBaseBoneRight, LaserBeam.transform));

        //END
        LaserBeamEndBones = new List<Transform>();
        LaserBeamEndBones.Add(GetBoneTransform(LaserBeamEndBoneLeft, LaserBeam.transform));
        LaserBeamEndBones.Add(GetBoneTransform(LaserBeamEndBoneRight, LaserBeam.transform));
        foreach(Transform endBone in LaserBeamEndBones)
        {
           // End bones are scaled to 0.65 here; the base bones get 0.25 later in LaserEyesFire.
           endBone.transform.localScale = new Vector3(.65f, .65f, .65f);
        }

        LaserBeamMesh = GetMeshRenderer(LaserBeamMeshStr, LaserBeam.transform);
        // Tiles the main texture three times along U, the axis UpdateTextureOffset scrolls.
        LaserBeamMesh.material.SetTextureScale("_MainTex", new Vector3(3, 1));
    }

    private void SetupLaserBeamBurn()
    {
        LaserBeamBurn = CreateEffect("Laser Beam Burn");

        LaserBeamBurnMesh = GetMeshRenderer(LaserBeamBurnMeshStr, LaserBeamBurn.transform);
        LaserBeamBurnBones = new List<Transform>();
        LaserBeamBurnBones.Add(GetBoneTransform(LaserBeamBurnBoneLeft, LaserBeamBurn.transform));
        LaserBeamBurnBones.Add(GetBoneTransform(LaserBeamBurnBoneRight, LaserBeamBurn.transform));

        foreach(Transform bone in LaserBeamBurnBones)
        {
            bone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
    }

    private void SetupEyeGlow()
    {
        EyeGlow = new List<ParticleSystem>();
        for(int i = 0; i < 2; i++)
        {
            var e = CreateParticle("Eye Glow");
            EyeGlow.Add(e);
        }
    }

    private void SetupGroundSpark()
    {
        Spark = new List<ParticleSystem>();
        for(int i = 0; i < 2; i++)
        {
            var spark = CreateParticle("Laser Beam Spark");
            Spark.Add(spark);
        }
    }

    private void SetupGroundExplosions()
    {
        GroundExplosion = new List<ParticleSystem>();
        for(int i = 0; i < 6; i++)
        {
            var explosion = CreateParticle("Ground Explosion");
            GroundExplosion.Add(explosion);
        }
    }

    public void LaserEyesFire()
    {
        SoundPlayer.PlaySound(SoundIdentifier.LASER_SHOT);
        // The yaw must be set before the coroutines start, since UpdateBeam and
        // GroundExplodeUpdate read this transform's right axis.
        LaserBeamDir.transform.localEulerAngles = new Vector3(0, KittenView.OriginalRot, 0);

        // Eye glows and beam bases are parented to the head bone so they follow the head
        // animation.
        var bone = transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_neck/BONE_head");
        float[] boneDir = new float[]{-1, 1};

        // Local offsets on the head bone: both eyes share x and y, and z is boneSpacing times
        // boneDir, giving -1.3 for the left eye and +1.3 for the right.
        const float beamSpacing = -2.1f;
        const float beamHeight = -3.61f;
        const float boneSpacing = 1.3f;

        ////EYE GLOW SETUP
        int boneCount = 0;
        foreach(var e in EyeGlow)
        {
            e.transform.SetParent(bone.transform);
            e.transform.localScale = new Vector3(1, 1, 1);
            e.transform.localEulerAngles = Vector3.zero;
            e.transform.localPosition = new Vector3(beamSpacing, beamHeight, boneSpacing * boneDir[boneCount]);
            e.Play();

            boneCount++;
        }
        // Reset so boneDir is indexed from 0 again; otherwise the next loop would read boneDir[2]
        // and throw.
        boneCount = 0;

        /////BEAM BASES SETUP
        foreach(Transform baseBone in LaserBeamBaseBones)
        {
            baseBone.transform.SetParent(bone.transform);
            baseBone.transform.localScale = new Vector3(.25f, .25f, .25f);
            // Base bones take the same positions as the glows, so each beam starts at its eye
            // glow, but they are rotated 90 degrees on x where the glows keep zero rotation.
            baseBone.transform.localEulerAngles = new Vector3(90, 0, 0);
            baseBone.transform.localPosition = new Vector3(beamSpacing, beamHeight, boneSpacing * boneDir[boneCount]);

            boneCount++;
        }

        /////BEAM TRAIL (GROUND)
        foreach(Transform trail in LaserBeamBurnBones)
        {
            // Burn bones lie at 270 on x and take only the beam yaw, while end bones copy the full
            // rotation of LaserBeamDir.
            trail.transform.localEulerAngles = new Vector3(270, LaserBeamDir.transform.localEulerAngles.y, 0);
        }

        /////BEAM END POSITION
        foreach(Transform endBone in LaserBeamEndBones)
        {
            endBone.transform.localEulerAngles = LaserBeamDir.transform.localEulerAngles;
        }


        //SPARKS ON GROUND
        float dir = LaserBeamDir.transform.right.x;
        foreach(ParticleSystem spark in Spark)
        {
            spark.transform.localEulerAngles = new Vector3(270, 0, 0);
            spark.transform.Rotate(LaserBeamDir.transform.up * 50 * dir);
        }

        // FadeInBeam is started by reference and the other two by name, because only those two are
        // later stopped by name.
        StartCoroutine(FadeInBeam());
        StartCoroutine(ROUTINE_TEXTURE_OFFSET);
        StartCoroutine(ROUTINE_UPDATE_BEAM);
    }

    private void DisplayLaserBeamAlpha()
    {
        // Mid grey with the alpha halved, so a full LaserBeamAlpha of 1 gives a tint alpha of 0.5.
        LaserBeamMesh.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, LaserBeamAlpha * 0.5f));
    }
    private void DisplayLaserBeamBurnAlpha()
    {
        LaserBeamBurnMesh.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, LaserBeamBurnAlpha * 0.5f));
    }

    private IEnumerator FadeInBeam()
    {
        const float fadeDuration = 0.5f;
        float counter = 0;
        // counter advances by frame time up to 0.5 s, and each frame alpha closes the fraction
        // counter / 0.5 of its remaining gap to 1; on the frame counter reaches 0.5 the fraction
        // is 1, so alpha ends at exactly 1. At 60 fps from 0, the first frame gives t ≈ 0.033 and
        // alpha ≈ 0.033.
        while(counter < fadeDuration)
        {
            counter = Mathf.MoveTowards(counter, fadeDuration, Time.deltaTime);
            LaserBeamAlpha = Mathf.Lerp(LaserBeamAlpha, 1, counter / fadeDuration);
            DisplayLaserBeamAlpha();

            yield return null;
        }

    }

    private IEnumerator FadeOutBeam()
    {
        const float fadeDuration = 0.5f;
        float counter = 0;
        while(counter < fadeDuration)
        {
            counter = Mathf.MoveTowards(counter, fadeDuration, Time.deltaTime);
            LaserBeamAlpha = Mathf.Lerp(LaserBeamAlpha, 0, counter / fadeDuration);
            DisplayLaserBeamAlpha();

            yield return null;
        }

        // The beam has faded to 0, so its texture no longer needs to scroll; LaserEyesFire started
        // this routine by the same name.
        StopCoroutine(ROUTINE_TEXTURE_OFFSET);
    }

    private IEnumerator FadeOutTrail()
    {
        const float fadeDuration = 1f;
        float counter = 0;
        while(counter < fadeDuration)
        {
            // Same easing as the beam fades but over 1 s, ending at exactly 0 before cleanup
            // starts.
            counter = Mathf.MoveTowards(counter, fadeDuration, Time.deltaTime);
            LaserBeamBurnAlpha = Mathf.Lerp(LaserBeamBurnAlpha, 0, counter / fadeDuration);
            DisplayLaserBeamBurnAlpha();

            yield return null;
        }

        // Cleanup starts only after the trail has fully faded.
        StartCoroutine(RemoveAllDelay());
    }

    private IEnumerator UpdateTextureOffset()
    {
        float texOffset = 0;
        // Runs until FadeOutBeam stops it by name.
        while(true)
        {
            // Scrolls 10 texture widths per second, and the inner loop wraps the offset into [0,
            // 1): for example 0.95 + 0.16 = 1.11 becomes 0.11. The minus sign moves the texture
            // toward decreasing U.
            texOffset += Time.deltaTime * 10;
            while(texOffset >= 1)
            {
                texOffset--;
            }

            LaserBeamMesh.material.SetTextureOffset("_MainTex", new Vector2(-texOffset, 0));
            yield return null;
        }
    }


    private IEnumerator UpdateBeam()
    {
        // The sweep point starts 35 units along +right from the enemy centre and heads for 35
        // units along -right, a 70 unit sweep.
        float sideOffset = 35;
        Vector3 pointVelocity = Vector3.zero; 
        Vector3 point = KittenView.EnemyCentre + LaserBeamDir.transform.right * sideOffset;
        Vector3 destination = KittenView.EnemyCentre + LaserBeamDir.transform.right * -sideOffset;
        float[] boneDir = new float[]{-1, 1};
        float boneSpacing = 3f;
        float beamDist = 0;
        bool beamImpactedTheGround = false;
        bool beamReachedDestination = false;

        while(true)
        {
            // SmoothDamp with a 0.55 s smooth time eases point toward the destination, fast at
            // first and slowing as it nears. pointVelocity carries the speed from one frame to the
            // next.
            point = Vector3.SmoothDamp(point, destination, ref pointVelocity, 0.55f);
            Vector3 trailPoint = point + Vector3.up * 0.15f;

            if(!beamImpactedTheGround)
            {
                // beamDist is how far each end bone has moved from its eye base toward the ground.
                // At 7 per second it reaches 1 in about 0.14 s, and because MoveTowards lands
                // exactly on 1, the equality test succeeds.
                beamDist = Mathf.MoveTowards(beamDist, 1, Time.deltaTime * 7);
                if(beamDist == 1)
                {
                    beamImpactedTheGround = true;
                    Spark[0].Play();
                    Spark[1].Play();

                    // Both burn bones start at the impact point, a zero-length trail; afterwards
                    // only bone 1 follows the sweep, so bone 0 marks where the beam first hit.
                    LaserBeamBurnBones[0].transform.position = trailPoint;
                    LaserBeamBurnBones[1].transform.position = trailPoint;
                    LaserBeamBurnAlpha = 1;
                    DisplayLaserBeamBurnAlpha();
                }
            }
            else if(LaserBeamAlpha > 0.4f)
            {
                LaserBeamBurnBones[1].transform.position = trailPoint;
            }

            int boneCount = 0;
            // Each spark is placed 0.25 below its end bone's position from the previous frame,
            // then the end bone is lerped by beamDist from its eye base to a ground target 3 units
            // to its side of point (left -3, right +3 along right).
            foreach(Transform endBone in LaserBeamEndBones)
            {
                //SPARK
                Spark[boneCount].transform.position = endBone.transform.position - Vector3.up * 0.25f;
                Vector3 endBoneTargetPos = point + LaserBeamDir.transform.right * boneDir[boneCount] * boneSpacing;
                endBone.transform.position = Vector3.Lerp(LaserBeamBaseBones[boneCount].transform.position, endBoneTargetPos, beamDist);

                boneCount++;
            }

            if(!beamReachedDestination)
            {
                // The finish distance is measured on the ground plane (x and z only), so height
                // makes no difference.
                Vector2 point2d = new Vector2(point.x, point.z);
                Vector2 destination2d = new Vector2(destination.x, destination.z);
                float distToDestination = Vector2.Distance(point2d, destination2d);
                // Within 11 units of the destination the glows and sparks stop and the fade-out
                // and explosions start; the flag makes this happen only once, while the loop keeps
                // running until GroundExplodeUpdate stops it.
                const float finishDistance = 11;
                if(distToDestination <= finishDistance)
                {
                    foreach(ParticleSystem eyeGlow in EyeGlow)
                    {
                        eyeGlow.Stop();
                    }
                    foreach(ParticleSystem spark in Spark)
                    {
                        spark.Stop();
                    }

                    beamReachedDestination = true;

                    StartCoroutine(FadeOutBeam());
                    StartCoroutine(GroundExplodeUpdate());
                }
            }

            yield return null;
        }
    }

    private IEnumerator GroundExplodeUpdate()
    {
        // The burn bones are read once, at start, so the explosion line covers the trail as it was
        // when the beam neared its destination.
        Vector3 startPoint = LaserBeamBurnBones[0].transform.position;
        Vector3 endPoint = LaserBeamBurnBones[1].transform.position;

        //List of all enemies and their distance to the start point.
        var listOfTargets = Kitten.AllEnemies;
        // Parallel to listOfTargets by index; each enemy's point takes its own x but the enemy
        // centre's z, and is measured against the start point's x and z.
        var listOfDistances = new List<float>();
        for(int i = 0; i < listOfTargets.Count; i ++)
        {
            var enemy = ViewOfKitten(listOfTargets[i]);
            Vector2 enemyPos = new Vector2(enemy.OriginalPos.x, KittenView.EnemyCentre.z);
            Vector2 start = new Vector2(startPoint.x, startPoint.z);
            float dist = Vector2.Distance(enemyPos, start);
            listOfDistances.Add(dist);
        }

        Vector2 startPoint2d = new Vector2(startPoint.x, startPoint.z);
        Vector2 endPoint2d = new Vector2(endPoint.x, endPoint.z);
        float endPointDistance = Vector2.Distance(startPoint2d, endPoint2d);
        // Six explosions spread evenly: with a 30 unit trail the spacing is 5, and explosion k
        // lands (k + 0.5) × 5 along -right from the start, at 2.5, 7.5 and so on up to 27.5.
        float explosionSpacing = endPointDistance / GroundExplosion.Count;
        int explosionCurrent = 0;
        while(explosionCurrent < GroundExplosion.Count)
        {
            // One explosion every 0.1 s, each with a sound and a camera shake, so all six take
            // about 0.6 s.
            yield return new WaitForSeconds(0.1f);
            SoundPlayer.PlaySound(SoundIdentifier.BAGUETTE_EXPLODE);
            Cam.StartShake(1.7f);

            Vector3 explodePos = startPoint + LaserBeamDir.transform.right * -explosionSpacing * explosionCurrent + LaserBeamDir.transform.right * explosionSpacing * -0.5f;

            float explodeDistToStart = Vector2.Distance(new Vector2(explodePos.x, explodePos.z), startPoint2d);
            for(int i = 0; i < listOfTargets.Count; i++)
            {
                // An enemy is flung once the current explosion is farther from the start than the
                // enemy is. Removing it from both lists keeps them aligned and flings it at most
                // once, and i-- re-checks the entry that moved into slot i. An enemy farther away
                // than the last explosion is not flung.
                if(explodeDistToStart > listOfDistances[i])
                {
                    StartCoroutine(FlingIntoTheAir(listOfTargets[i]));
                    listOfDistances.RemoveAt(i);
                    listOfTargets.RemoveAt(i);
                    i--;
                }
            }


            GroundExplosion[explosionCurrent].transform.position = explodePos;
            GroundExplosion[explosionCurrent].Play();
            explosionCurrent++;
        }

        // Runs after the last explosion; stopping UpdateBeam by name also freezes the trail end.
        BattleView.LightenStage(0.75f);

        StartCoroutine(FadeOutTrail());
        StopCoroutine(ROUTINE_UPDATE_BEAM);
    }

    private IEnumerator FlingIntoTheAir(IBattleKitten enemy)
    {
        // Damage, impact effects and sound are applied only after the 0.55 s air time, using the
        // ultimate multiplier.
        float airTime = 0.55f;
        var enemyView = ViewOfKitten(enemy);

        enemyView.FlingIntoTheAir(airTime);
        yield return new WaitForSeconds(airTime);

        enemyView.HitAnimationType = HitAnimationType.Default;
        Kitten.DoMagicalAttackTo(enemy, Kitten.UltimateMultiplier, true);

        FXPool.PlayGroundImpactBig(enemyView.transform.position);
        FXPool.PlayBasicHit(enemyView);
        SoundPlayer.PlaySound(SoundIdentifier.HIT_THE_GROUND);
    }

    private IEnumerator RemoveAllDelay()
    {
        // The kitten returns to idle at once, while the effects remain for 2 s until RemoveAll.
        KittenView.ReturnToIdle();

        yield return new WaitForSeconds(2f);
        RemoveAll();
    }

    private void RemoveAll()
    {
        Destroy(LaserBeamDir.gameObject);
        Destroy(LaserBeam.gameObject);
        Destroy(LaserBeamBurn.gameObject);

        // The base bones were reparented to the head bone, so they are destroyed one by one; the
        // glow, spark and explosion particles are destroyed the same way.
        foreach(Transform beam in LaserBeamBaseBones)
        {
            Destroy(beam.gameObject);
        }
        foreach(ParticleSystem eye in EyeGlow)
        {
            Destroy(eye.gameObject);
        }
        foreach(ParticleSystem spark in Spark)
        {
            Destroy(spark.gameObject);
        }
        foreach(ParticleSystem explosion in GroundExplosion)
        {
            Destroy(explosion.gameObject);
        }
    }
}
}
