/*
 * Activates pooled units against the second player's gold during local player-versus-player
 * missions. Update waits for GameSceneLoader to report a game in progress in GM_LOCAL_PVP mode,
 * then starts one coroutine picked by name from CurrentMission, which runs until the game leaves
 * the in-progress state. Each mission counts unpaused frames, and at fixed counts it takes a named
 * unit from UnitObjectPool and activates it if GameBehaviour's currentGoldP2 exceeds a threshold;
 * otherwise it steps the count back to retry next frame. A final count resets the cycle. Gold is
 * the only shared value written: some missions seed or raise it, none lower it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one start flag and twenty schedule coroutines named Mission1 to Mission20. The names are
/// load-bearing because Update builds the coroutine name as a string from the mission number, so
/// renaming, removing or renumbering any of these methods changes which mission number reaches
/// which schedule.
/// </summary>
public class MissionRoutines : MonoBehaviour {
    /// <summary>
    /// Keeps Update from starting a second schedule. Update sets it just before starting a
    /// coroutine, and nothing in this class sets it back to false, so one component instance runs
    /// at most one mission coroutine over its whole lifetime, even if a later game starts in the
    /// same scene.
    /// </summary>
    private bool missionStarted;

    // Use this for initialization
    void Start () {
        // Start runs once before the first Update on this component, so the flag is already false
        // when Update first reads it; a bool field would default to false anyway, and this line
        // makes that starting state explicit.
        missionStarted = false;
    }
	
	// Update is called once per frame
	void Update () {
		// All three conditions are evaluated every frame until they first hold together; after
		// that the flag alone short-circuits nothing, because it is tested last, so the scene
		// loader is still queried every frame. From this point on the coroutines read
		// GameSceneLoader.Instance and GameBehaviour.instance on every iteration, so both must
		// stay available while a mission runs.
		if (GameSceneLoader.Instance.getGameInProgress() && GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP && missionStarted == false)
        {
            // The flag is raised before the coroutine starts, so the next frame's test already
            // fails and the same schedule cannot be started twice in a row.
            missionStarted = true;
            // StartCoroutine with a string finds a method of this component by name, so a
            // CurrentMission of 7 starts Mission7; only the numbers 1 through 20 have matching
            // methods here. Unity runs the coroutine up to its first yield inside this call, so
            // any gold a mission sets or adds before its loop takes effect in this same frame.
            StartCoroutine("Mission" + GameSceneLoader.Instance.CurrentMission.ToString());

        }
	}

    /// <summary>
    /// Mission 1 runs three GoldMiners, then three Swordsmen, in a 1600-count cycle that repeats
    /// while the game is in progress. Miners need more than 30 gold and Swordsmen more than 50.
    /// Counts are frames, not seconds: at 60 frames per second the first activation at count 300
    /// comes after about five seconds, later if pauses or gold stalls hold the count back. Nothing
    /// in this method adds or removes gold; it only reads the balance.
    /// </summary>
    IEnumerator Mission1()
    {
        // Counts unpaused frames within the current cycle. The type is unsigned, but the step-back
        // below only runs when the count equals a checkpoint, and the smallest checkpoint in any
        // mission is 60, so the count never drops below 59 and never wraps.
        uint currentFrame = 0;

        // This is rechecked after every yield, so the coroutine ends within a frame of the game
        // leaving the in-progress state. A stall still waiting on gold is simply abandoned, and no
        // cleanup runs.
        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            // The yield comes first, so the count is not advanced on the frame the coroutine
            // starts; the first increment happens on the following frame.
            yield return null;

            // During a pause the loop still wakes each frame but skips everything below, so the
            // count, every activation and every gold grant are frozen until isPaused turns false
            // again.
            if (GameBehaviour.instance.isPaused == false)
            {
                // One step per unpaused frame. Every checkpoint below is an exact equality test
                // against this value, so each one fires on a single count value per pass.
                currentFrame++;

                // Exact matching means a checkpoint is met once per cycle. After it passes, the
                // count moves on and that block is not seen again until the reset at 1600 brings
                // the count back round.
                if (currentFrame == 300)
                {
                    // The comparison is strict, so a balance of exactly 30 does not pass and the
                    // count stalls at 300.
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        // The pool is asked for the unit by a type-name string, and GetComponent
                        // is called on its result at once, so that result must exist and carry a
                        // UnitCommonBehaviour for this line to succeed.
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        // Across this whole file, the first argument to Activate is always between
                        // 1 and 5, either as a literal or as a Random.Range result, and the second
                        // argument is always false.
                        unit.Activate(3, false);
                    }
                    else
                    {
                        // Stall: stepping back one means the next unpaused frame's increment lands
                        // on 300 again and reruns the gold test. With 25 gold at count 300, the
                        // count drops to 299, returns to 300 next frame, and keeps alternating
                        // until gold exceeds 30. Every later checkpoint in the cycle is pushed
                        // back by the same number of frames, because the count cannot pass 300
                        // until this activation happens.
                        currentFrame--;
                    }
                }

                // This block fires 200 counts after the first miner, and the gap is measured in
                // counted frames only. A stall at 300 delays this checkpoint, but it does not
                // shorten the gap between the two.
                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        // The integer overload of Random.Range excludes its upper bound, so
                        // Random.Range(1, 3) gives 1 or 2, never 3.
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        // Random.Range(4, 6) gives 4 or 5, so the three opening miners between
                        // them use a fixed 3, one value from {1, 2} and one from {4, 5}.
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 950)
                {
                    // Swordsmen use a higher bar of more than 50 gold. This method never adds
                    // gold, so a stall here can only end when the balance rises through some
                    // change outside this schedule.
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        // The first Swordsman uses the same fixed 3 as the first miner, and the
                        // next two reuse the 1-or-2 and 4-or-5 draws in the same order as the
                        // miners.
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1450)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Closes the cycle. The count returns to 0 and the next unpaused frame makes it 1,
                // so the 300-to-1450 sequence repeats every 1600 counted frames plus any stall
                // frames. This test runs after all checkpoints in the same frame, so it never cuts
                // one off.
                if (currentFrame == 1600)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 2 opens with miners at counts 150, 300 and 450, then alternates Archers, which need
    /// more than 70 gold, with Swordsmen, which need more than 50, from count 600 to 1800, in a
    /// 2200-count cycle. After the miners, every Activate call uses a fixed first argument rather
    /// than a random one.
    /// </summary>
    IEnumerator Mission2()
    {
        // The counter behaves as in Mission1: unsigned, reset per cycle, and stepped back only at
        // a checkpoint value, so it stays well above zero.
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // The first miner comes at count 150, half Mission1's 300, so at 60 frames per
                // second it appears after about 2.5 seconds if gold already exceeds 30.
                if (currentFrame == 150)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 450)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Archers carry the highest bar in this mission. At exactly 70 gold the test fails
                // and the count stalls at 600, which also delays the Swordsman at 900 and
                // everything after it.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 70)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // This Swordsman uses first argument 3, the same as the Archer before it; the
                // later Archers use 2 and 4, and the later Swordsmen use 5 and 1.
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // The gap between count 900 and count 1200 is 300 counted frames; a stall at 900
                // does not change it.
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 70)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 70)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Two Swordsmen only 100 counts apart, at 1700 and 1800, with the same
                // more-than-50 bar. A stall at 1700 moves both of them by the same number of
                // frames.
                if (currentFrame == 1700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // The cycle of 2200 leaves 400 counts after the last Swordsman at 1800 with no
                // checkpoint, and then the opening miners repeat.
                if (currentFrame == 2200)
                {
                    currentFrame = 0;
                }
            }

        }
    }
    /// <summary>
    /// Mission 3 runs miners at 120, 240 and 360, a Pikeman at 600, two Archers 30 counts apart,
    /// two more miners, and then four Pikeman checkpoints, in a 3000-count cycle. Pikemen need more
    /// than 80 gold, Archers more than 70 and miners more than 30, and this method never changes
    /// the balance.
    /// </summary>
    IEnumerator Mission3()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // Miners start at count 120, which is two seconds at 60 frames per second, earlier
                // than in Missions 1 and 2.
                if (currentFrame == 120)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 240)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 360)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // The first Pikeman of the cycle, with the highest bar here at more than 80. A
                // stall at 600 holds back both Archers and every later checkpoint.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 80)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Two Archers sit only 30 counts apart, at 1100 and 1130, and each has its own
                // gold test. If the first one stalls, the second cannot come sooner than 30
                // counted frames after the first actually activates.
                if (currentFrame == 1100)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 70)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // This checkpoint is reached only after the one at 1100 has passed, because the
                // count cannot reach 1130 without first moving past 1100.
                if (currentFrame == 1130)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 70)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Miners return mid-cycle. Random.Range(1, 4) gives 1, 2 or 3, and the next
                // miner's Random.Range(3, 6) gives 3, 4 or 5, so both draws can produce 3.
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1350)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The four Pikemen from count 1700 to 2500 alternate draws from {1, 2}, {4, 5},
                // {1, 2, 3} and {3, 4, 5}. Each has its own more-than-80 test, so a long stall at
                // one delays the rest.
                if (currentFrame == 1700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 80)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 80)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 2300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 80)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 80)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Resets after 3000 counts, which leaves 500 empty counts after the last Pikeman
                // at 2500.
                if (currentFrame == 3000)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 4 brings in Rogues, with single Rogues at more than 75 gold and paired Rogues at
    /// more than 150, mixed with many miners, one Pikeman and a Swordsman pair, in a 2800-count
    /// cycle. Some checkpoints activate two units in the same frame after a single gold test.
    /// </summary>
    IEnumerator Mission4()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                if (currentFrame == 120)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // This miner takes a fixed first argument of 1, where Missions 1 to 3 drew 1 or 2
                // at the second checkpoint.
                if (currentFrame == 240)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 360)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // A single Rogue at count 500, with first argument 3, needs more than 75 gold.
                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // The miners at 600 and 720 draw from {3, 4, 5} and {1, 2, 3}, so their first
                // arguments overlap only at 3.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 720)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // One gold test covers two Rogue activations in the same frame, so either both
                // happen or neither does. The bar of 150 is twice the single-Rogue bar of 75 used
                // at count 500.
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        // The same local is reused for the second unit, and each GetObjectForType
                        // call is a separate request to the pool, made with a different first
                        // argument: 2, then 4.
                        unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // A Pikeman at count 1700, more than 80 gold, fixed argument 3.
                if (currentFrame == 1700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 80)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1920)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Swordsman pair gated at more than 100, which is twice the single-Swordsman bar
                // of 50 used in earlier missions, with first arguments 2 and 4.
                if (currentFrame == 2200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A second Rogue pair, this time with first arguments 1 and 5, gated at the same
                // more-than-150 bar as the pair at count 1200.
                if (currentFrame == 2400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                
                // Resets at 2800, 400 counts after the last Rogue pair.
                if (currentFrame == 2800)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 5 runs a long series of miners, Defenders at more than 100 gold, Archers placed 30
    /// counts after Defenders, and then Pikemen, in a 3500-count cycle. The blocks are not written
    /// in count order. Since every block is tested every frame, the source order does not change
    /// timing: at most one block matches a given count, and no block tests a value one below
    /// another, so a step-back never triggers a different block in the same frame.
    /// </summary>
    IEnumerator Mission5()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // The three opening miners use 3, then 1, then 4 or 5, like Mission4's opening.
                if (currentFrame == 120)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 240)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 360)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // The miners from 480 to 1420 alternate draws from {3, 4, 5} and {1, 2, 3}, six
                // checkpoints in all, each needing more than 30 gold.
                if (currentFrame == 480)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 560)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1020)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1420)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Written after 1420 but reached at count 400, between the miners at 360 and 480.
                // If this Defender test fails, the miner at 480 waits for it.
                if (currentFrame == 400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The Defender at count 700 draws 1 or 2, and the one at 880 draws 4 or 5, both
                // gated at more than 100.
                if (currentFrame == 700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 880)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Defender at 1600 and an Archer at 1630 both use first argument 5. They have
                // separate tests, at more than 100 and more than 70, so the Archer can still stall
                // after the Defender passes.
                if (currentFrame == 1600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    } 
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1630)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 70)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The same Defender-then-Archer pattern repeats at 1900 and 1930 with first
                // argument 1.
                if (currentFrame == 1900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1930)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 70)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 80)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Pikeman pair gated at more than 160, twice the single-Pikeman bar of 80 used
                // at count 2800 just before it.
                if (currentFrame == 2900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 160)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A second Pikeman pair with first arguments 1 and 5, at the same bar of more than
                // 160.
                if (currentFrame == 3100)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 160)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 3500, leaving 400 counts after the last Pikeman pair.
                if (currentFrame == 3500)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 6 replaces the second player's gold with 300, then schedules Pyromancers at more
    /// than 120 gold, miners at more than 30 and Swordsmen at more than 50, in a 3000-count cycle.
    /// Several blocks are written out of count order, but this does not change timing, for the
    /// reasons given for Mission5.
    /// </summary>
    IEnumerator Mission6()
    {
        // Runs before the first yield, so it takes effect inside Update's StartCoroutine call. It
        // replaces any existing balance instead of adding to it, and it runs once per coroutine,
        // not once per cycle.
        GameBehaviour.instance.currentGoldP2 = 300;

        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // Count 60 is the earliest checkpoint in any mission, one second at 60 frames per
                // second. With the 300 just assigned, the more-than-120 test passes at once unless
                // the balance has fallen to 120 or below in the meantime.
                if (currentFrame == 60)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
               
                // Miners start only at count 360, after the first Pyromancer, and no miner is
                // scheduled at 120 or 240 in this mission.
                if (currentFrame == 360)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 480)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1020)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1420)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Written after the 1420 block but reached at count 710, between the miners at 480
                // and 900. A stall here holds those later miners back.
                if (currentFrame == 710)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Count 950 falls between the miner at 900 and the one at 1020, so the Pyromancer
                // with first argument 5 comes just after a miner.
                if (currentFrame == 950)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Swordsman at 1410, only 10 counts before the miner block at 1420. They test
                // different values, so both activate in one cycle, 10 counted frames apart.
                if (currentFrame == 1410)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // From 1410 to 2450, Pyromancers and Swordsmen alternate roughly every 100 to 300
                // counts, and each has its own bar, 120 or 50.
                if (currentFrame == 1510)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1710)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1810)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2110)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2290)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The last Swordsman, with first argument 5. The Swordsmen here use 2, 4, 3, 1 and
                // 5, so each value from 1 to 5 appears once.
                if (currentFrame == 2450)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Resets at 3000. The opening Pyromancer at count 60 comes again 60 counts into
                // the next pass, and the gold is not reset to 300.
                if (currentFrame == 3000)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 7 also sets the balance to 300, then runs miners, IceMage pairs at more than 240
    /// gold, a Defender paired with an IceMage at more than 220, and Rogues, in a 1750-count cycle,
    /// one of the shorter cycles here. No checkpoint comes before count 300.
    /// </summary>
    IEnumerator Mission7()
    {
        // Overwrites the balance once before the loop, as Mission6 does; later cycles start from
        // whatever gold remains.
        GameBehaviour.instance.currentGoldP2 = 300;

        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

               
                // Six miners run every 200 counts from 300 to 1300, alternating their draws
                // between ranges such as {4, 5}, {1, 2}, {3, 4, 5} and {1, 2, 3}.
                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1100)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Reached at count 650, between the miners at 500 and 700, despite its position in
                // the source. One test of more than 240 covers two IceMages with first arguments 2
                // and 4.
                if (currentFrame == 650)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // One test of more than 220 activates a Defender and an IceMage with the same
                // first argument, 3. Mixing two types under one bar means neither unit can appear
                // without the other.
                if (currentFrame == 950)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 220)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A second IceMage pair, with first arguments 1 and 5, at count 1250, just before
                // the miner at 1300.
                if (currentFrame == 1250)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A single Rogue at more than 75, then at 1650 a Rogue pair at more than 150,
                // twice that bar.
                if (currentFrame == 1450)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1650)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 1750, 100 counts after the Rogue pair, so the IceMage pair at 650
                // returns after about 650 more counted frames.
                if (currentFrame == 1750)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 8 sets the balance to 600 and schedules only Necromancers, in pairs at more than 240
    /// gold or singly at more than 120, in a 2600-count cycle. It has no miner checkpoints, so the
    /// schedule depends on the seeded and outside gold alone.
    /// </summary>
    IEnumerator Mission8()
    {
        // Overwrites rather than adds. With 600, the first pair's test at count 900 passes at once
        // unless the balance has dropped to 240 or below by then.
        GameBehaviour.instance.currentGoldP2 = 600;

        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                
                // The first activation waits until count 900, about 15 seconds at 60 frames per
                // second, the latest opening of any mission here.
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }

                }
                // A second pair at 1300, with first arguments 1 and 2, at the same more-than-240
                // bar.
                if (currentFrame == 1300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A single Necromancer gated at more than 120, half the pair bar, with first
                // argument 3.
                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The last pair of the cycle at 2300, with first arguments 4 and 2.
                if (currentFrame == 2300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 2600, 300 counts after the last pair.
                if (currentFrame == 2600)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 9 adds 300 gold, then at count 90 activates two Defenders and a Priest after one
    /// test of more than 350. After that come five miners 10 counts apart and five EliteArchers 10
    /// counts apart, at more than 150 each, in a 1000-count cycle.
    /// </summary>
    IEnumerator Mission9()
    {
        uint currentFrame = 0;
        // Adds to the existing balance instead of replacing it, unlike Missions 6 to 8. The first
        // test of more than 350 therefore passes at once only if the balance was above 50 before
        // this line: for example, 60 + 300 = 360 passes, and 50 + 300 = 350 fails.
        GameBehaviour.instance.currentGoldP2 += 300;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // Three activations share one gold test, so the Defenders with first arguments 4
                // and 2 and the Priest with 3 come together or not at all.
                if (currentFrame == 90)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 350)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Priest").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Miners at counts 120, 130, 140, 150 and 160, each with its own test. A stall at
                // any one of them shifts all the remaining ones by the length of that stall.
                if(currentFrame == 120)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 130)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 140)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        // These two miners draw from {1, 2} and {4, 5}, between fixed arguments of
                        // 3 on either side.
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 150)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 160)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Five EliteArchers from count 300 to 340, 10 counts apart, each gated separately
                // at more than 150. They use 5, 1, a draw from {4, 5}, a draw from {1, 2}, and
                // then 3.
                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("EliteArcher").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 310)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("EliteArcher").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 320)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("EliteArcher").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 330)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("EliteArcher").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 340)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("EliteArcher").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                
                // Resets at 1000, so after the last EliteArcher at 340 the count runs 660 frames
                // with no checkpoint.
                if (currentFrame == 1000)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 10 adds 150 gold, runs five miners 30 counts apart, a Rogue pair at more than 150,
    /// and then five Axemen 200 counts apart at more than 120 each, in a 2300-count cycle.
    /// </summary>
    IEnumerator Mission10()
    {
        uint currentFrame = 0;
        // Granted once before the first yield and not again when the cycle resets.
        GameBehaviour.instance.currentGoldP2 += 150;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // All five opening miners, from count 120 to 240, use the same fixed first
                // argument, 3.
                if (currentFrame == 120)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 150)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 180)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 210)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 240)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Rogue pair at more than 150, with first arguments 1 and 5.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The five Axemen, from count 1000 to 1800, use first arguments 2, 4, 1, 5 and 3,
                // so each value from 1 to 5 appears once per cycle.
                if (currentFrame == 1000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 2300, 500 counts after the last Axeman.
                if (currentFrame == 2300)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 11 adds 500 gold and starts with a MadBomber at more than 150. It then runs miners,
    /// Swordsman pairs, a Defender, a Pyromancer pair, an EliteArcher, more miners and an IceMage
    /// pair, in a 2500-count cycle.
    /// </summary>
    IEnumerator Mission11()
    {
        uint currentFrame = 0;
        // A one-time grant of 500, the largest added at start in this file. It is added to, not
        // assigned over, the existing balance.
        GameBehaviour.instance.currentGoldP2 += 500;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // The MadBomber at count 150 is the first activation of the cycle. The 500 just
                // added makes the more-than-150 test pass at once unless the balance has since
                // fallen.
                if (currentFrame == 150)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("MadBomber").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Miners at 200, 300, 400 and 500 use first arguments 3, 2, 4 and 3.
                if (currentFrame == 200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Swordsman pair at more than 100, with first arguments 1 and 5. The same pair
                // returns at count 2000.
                if (currentFrame == 800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Pyromancer pair at more than 240, twice the single-Pyromancer bar of 120 used
                // in Mission6.
                if (currentFrame == 1000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A single EliteArcher at more than 150, with first argument 3.
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("EliteArcher").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Four miners from count 1500 to 1800 alternate first arguments 1 and 5.
                if (currentFrame == 1500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // An IceMage pair at more than 240, the same bar as the IceMage pairs in Mission7.
                if (currentFrame == 2200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }


                // Resets at 2500, 300 counts after the IceMage pair.
                if (currentFrame == 2500)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 12 starts with five miners, then five checkpoints that each activate a Pikeman and a
    /// miner together at more than 105 gold, then Lancers at more than 210 whose stalls add gold.
    /// The cycle rewinds to 550 instead of 0, so the opening miners run only on the first pass.
    /// </summary>
    IEnumerator Mission12()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                // Miners at counts 100 to 500 use first arguments 3, 2, 4, 1 and 5, one of each.
                if (currentFrame == 100)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // One test of more than 105 covers a Pikeman and a miner that share a first
                // argument. Across counts 600 to 1000 that argument runs 3, 2, 4, 1 and 5.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 105)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 105)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 105)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 105)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 105)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Lancers need more than 210, and Random.Range(1, 3) gives 1 or 2 here, while the
                // Lancer at 1400 draws 3, 4 or 5.
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 210)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 3), false);
                    }
                    else
                    {
                        currentFrame--;
                        // Each stalled frame adds 5 gold. Starting with 200 at count 1200: 200
                        // fails and becomes 205, 205 fails and becomes 210, 210 fails because the
                        // test is strict and becomes 215, and 215 passes. The Lancer comes three
                        // frames late, with 215 in the balance.
                        GameBehaviour.instance.currentGoldP2 += 5;
                    }
                }
                if (currentFrame == 1400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 210)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(3, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                        // The same five-per-frame top-up applies at count 1400, so a Lancer stall
                        // here lasts at most about a sixth as many frames as the balance is short
                        // of 210.
                        GameBehaviour.instance.currentGoldP2 += 5;
                    }
                }
                
                // Rewinds to 550, not to 0. The next increment gives 551, so count 600 comes 50
                // frames later, and each later pass is 1050 counts long, running only the
                // Pikeman-and-miner pairs and the Lancers.
                if (currentFrame == 1600)
                {
                    currentFrame = 550;
                }
            }

        }
    }

    /// <summary>
    /// Mission 13 adds 90 gold at the start of each miner trio, at counts 200, 400 and 1100, and
    /// runs Ninjas at more than 180. Two five-Swordsman waves each add 250 when they pass, and a
    /// MadBomber pair needs more than 300, in a 2500-count cycle.
    /// </summary>
    IEnumerator Mission13()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                if (currentFrame == 200)
                {
                    // The grant sits inside the checkpoint, before the test, so the new 90 counts
                    // toward this activation. If the test failed, the step-back would bring the
                    // count back to 200 and add 90 again on each retry.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Miners at 250 and 300 use the same first argument as the one at 200, so each
                // trio is one value repeated three times, 50 counts apart.
                if (currentFrame == 250)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The second trio starts here with another grant of 90, and all three of its
                // miners use first argument 5.
                if (currentFrame == 400)
                {
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 450)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Ninjas at 600 and 800 draw from {1, 2, 3} and {4, 5}, and the one at 1000 uses
                // 3, each gated at more than 180.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 180)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Ninja").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 4), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 180)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Ninja").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(4, 6), false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 180)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Ninja").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The third grant of 90 opens a trio of miners with first argument 3, at counts
                // 1100, 1150 and 1200.
                if (currentFrame == 1100)
                {
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1150)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1500)
                {
                    // This checkpoint differs from the grants above: 250 is added only after the
                    // more-than-250 test passes, so a stall here adds nothing and waits on gold
                    // from other changes.
                    if (GameBehaviour.instance.currentGoldP2 > 250)
                    {
                        // The balance gains 250 before five Swordsmen are activated with first
                        // arguments 1 through 5, so the balance is higher after this wave than
                        // before it, counting only this method's own changes.
                        GameBehaviour.instance.currentGoldP2 += 250;
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A second five-Swordsman wave 100 counts later, with the same test and the same
                // 250 added when it passes.
                if (currentFrame == 1600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 250)
                    {
                        GameBehaviour.instance.currentGoldP2 += 250;
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2400)
                {
                    // A MadBomber pair at more than 300, twice the single-MadBomber bar of 150
                    // used in Mission11.
                    if (GameBehaviour.instance.currentGoldP2 > 300)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("MadBomber").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("MadBomber").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Resets at 2500, 100 counts after the MadBomber pair. The three grants of 90 run
                // again on each pass.
                if (currentFrame == 2500)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 14 is built around Skeletons, whose bars scale at 30 per unit: 60 for two, 90 for
    /// three and 150 for five. It adds 90 gold at counts 200, 800 and 1400 as each miner trio
    /// starts, in a 2400-count cycle.
    /// </summary>
    IEnumerator Mission14()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                if (currentFrame == 200)
                {
                    // Added before the test, as in Mission13, so a stall here would add 90 again
                    // on each retry.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Three Skeletons with first arguments 1, 3 and 5 for more than 90, then at 700
                // two with 2 and 4 for more than 60. Together the two checkpoints cover all five
                // values.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 90)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 800)
                {
                    // The second grant of 90, at count 800, starts miners with first arguments 5,
                    // 1 and 3.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // The trio-then-pair Skeleton pattern repeats at 1100 and 1200, and another trio
                // follows at 1300.
                if (currentFrame == 1100)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 90)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 90)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1400)
                {
                    // The third grant of 90, at count 1400, starts miners with first arguments 2,
                    // 4 and 3.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Three waves of five Skeletons at 1700, 1800 and 1900, each using first arguments
                // 1 to 5 and each gated at more than 150.
                if (currentFrame == 1700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Skeleton").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 2400, 500 counts after the last five-Skeleton wave.
                if (currentFrame == 2400)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 15 runs groups of three units of one type, 30 counts apart, each group using a
    /// single first argument. A grant of 90 comes at the start of each miner trio, at counts 300,
    /// 900, 1500 and 2100. The cycle is 2800 counts long.
    /// </summary>
    IEnumerator Mission15()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;

                if (currentFrame == 300)
                {
                    // The grant comes before the test, so these 90 count toward the first miner of
                    // the trio, and a stall here would add them again.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 330)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 360)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Three Swordsmen with first argument 3 at counts 600, 630 and 660, each gated
                // separately at more than 50.
                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 630)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 660)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 900)
                {
                    // The second trio's grant, at count 900. All three miners in this trio use
                    // first argument 4.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 930)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 960)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Pikemen here need more than 75, lower than the more-than-80 bar used in Missions
                // 3 to 5. All three use first argument 1.
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1230)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1260)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1500)
                {
                    // The third grant, at count 1500, opens miners that all use first argument 2.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1530)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1560)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Three Rogues with first argument 5, each at more than 75.
                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1830)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1860)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2100)
                {
                    // The fourth grant, at count 2100, comes before three miners with first
                    // argument 3.
                    GameBehaviour.instance.currentGoldP2 += 90;

                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2130)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2160)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Defender at more than 100 is followed by three Archers at more than 60, a
                // lower Archer bar than the 70 used in Missions 2, 3 and 5.
                if (currentFrame == 2400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2430)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2460)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2490)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // The Defender at 2500 comes only 10 counts after the Archer at 2490. They test
                // separate values, so a stall at 2490 delays this Defender too.
                if (currentFrame == 2500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2530)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2560)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2590)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 2800, about 200 counts after the last Archer at 2590.
                if (currentFrame == 2800)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 16 earns one gold on every even count and runs Lancers, at more than 210 singly and
    /// more than 420 in pairs, together with miners, an IceMage pair, a Necromancer pair and
    /// Pyromancers, in a 3400-count cycle. Every checkpoint here is an even number.
    /// </summary>
    IEnumerator Mission16()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;
                // With no stalls this adds 1700 gold per 3400-count cycle. During a stall at an
                // even checkpoint such as 500, the count lands on 500 every frame, so this line
                // adds one gold per stalled frame instead of one every two frames.
                if ((currentFrame % 2) == 0)
                {
                    GameBehaviour.instance.currentGoldP2 += 1;
                }

                // The first Lancer needs more than 210. Starting from a balance of 0, this
                // method's income alone reaches 250 by count 500, one gold for each of the 250
                // even values, so the test passes on time unless the balance has changed in other
                // ways.
                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 210)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // A single miner at more than 30 with first argument 3, then at 600 a pair at more
                // than 60 with 4 and 2. The bar scales at 30 per miner.
                if (currentFrame == 550)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                

                // A Lancer pair at more than 420, twice the single-Lancer bar of 210.
                if (currentFrame == 1300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 420)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Three miners with first arguments 1, 3 and 5 need more than 90 together.
                if (currentFrame == 1400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 90)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }


                // A second Lancer pair with first arguments 1 and 5; with 2 and 4 at 1300 and 3 at
                // 500, the Lancers use every value in a cycle.
                if (currentFrame == 2000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 420)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                
                // An IceMage pair at 2500 and a Necromancer pair at 2600, both at more than 240.
                if (currentFrame == 2500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Two Pyromancers, each with first argument 3 and a bar of 120, 100 counts apart.
                if (currentFrame == 2700)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 3400. Since 3400 is even, the frame that triggers the reset has
                // already added its gold.
                if (currentFrame == 3400)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 17 keeps Mission16's gold income of one per two counts and runs Assassins, at more
    /// than 150 singly and more than 300 in pairs, with a Defender, a Priest, and Pikeman, Rogue
    /// and Axeman pairs, in a 3400-count cycle.
    /// </summary>
    IEnumerator Mission17()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;
                // Every checkpoint here is even as well, so a stall earns one gold per frame,
                // twice the normal rate from this line.
                if ((currentFrame % 2) == 0)
                {
                    GameBehaviour.instance.currentGoldP2 += 1;
                }

                if (currentFrame == 200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Two miner pairs at more than 60, with first arguments 2 and 4 and then 1 and 5.
                // With the single miner at 200 using 3, these checkpoints cover all five values.
                if (currentFrame == 300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 60)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // The first Assassin, at count 500, needs more than 150 and uses first argument 3.
                if (currentFrame == 500)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Assassin").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // A Defender at 1000 needs more than 100, and a Priest at 1200 needs more than
                // 150; both use first argument 3.
                if (currentFrame == 1000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Priest").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Pikeman pair at more than 150 and a Rogue pair at more than 150 follow 200
                // counts apart.
                if (currentFrame == 1400)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // An Axeman pair at more than 240, twice the single-Axeman bar of 120 used in
                // Mission10.
                if (currentFrame == 1800)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // An Assassin pair at more than 300, twice the single bar of 150. Singles and
                // pairs alternate at 2300, 2600 and 2900.
                if (currentFrame == 2300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 300)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Assassin").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Assassin").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2600)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Assassin").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2900)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 300)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Assassin").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Assassin").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 3400, 500 counts after the last Assassin pair.
                if (currentFrame == 3400)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 18 runs a 200-count cycle in which every gold test is tried once and skipped if it
    /// fails, because no block steps the count back. Most choices are random, both the first
    /// argument to Activate and, at two checkpoints, the unit type itself.
    /// </summary>
    IEnumerator Mission18()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;
                // One gold every eighth count, which is 25 per 200-count cycle. Since the count
                // never stalls in this mission, this rate never rises.
                if ((currentFrame % 8) == 0)
                {
                    GameBehaviour.instance.currentGoldP2 += 1;
                }

                // There is no else branch: a failed test here means no miner this cycle, and the
                // count keeps moving. Random.Range(1, 6) gives any of 1 to 5.
                if (currentFrame == 120)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 30)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 6), false);
                    }
                }

                // From count 122 to 129 the bars fall from 300 to 50, so in one pass a low-cost
                // check can still pass after the costlier ones before it have failed. No
                // checkpoint is set at 121 or 127.
                if (currentFrame == 122)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 300)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 6), false);
                    }
                }
                if (currentFrame == 123)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 250)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Ninja").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 6), false);
                    }
                }
                if (currentFrame == 124)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        // Random.Range(1, 5) gives 1 to 4, so each of the four branches is equally
                        // likely and exactly one runs. The first argument is drawn separately,
                        // inside the chosen branch.
                        int random = Random.Range(1, 5);

                        if (random == 1)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("EliteArcher").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                        else if (random == 2)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Assassin").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                        else if (random == 3)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("MadBomber").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                        else if (random == 4)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Priest").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                    }
                }
                if (currentFrame == 125)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        // The same four-way draw at a lower bar of more than 120, choosing among
                        // Pyromancer, IceMage, Necromancer and Axeman.
                        int random = Random.Range(1, 5);

                        if (random == 1)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                        else if (random == 2)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                        else if (random == 3)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                        else if (random == 4)
                        {
                            UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                            unit.Activate(Random.Range(1, 6), false);
                        }
                    }
                }
                // A Defender at more than 100, an Archer at more than 75 and a Swordsman at more
                // than 50 close the burst, each placed anywhere from 1 to 5.
                if (currentFrame == 126)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 100)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 6), false);
                    }
                }
                if (currentFrame == 128)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 75)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 6), false);
                    }
                }
                if (currentFrame == 129)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 50)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Swordsman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(Random.Range(1, 6), false);
                    }
                }

                // Resets after 200 counts. Counts 130 to 200 and 1 to 119 activate nothing, so
                // with no pauses the burst repeats about every 3.3 seconds at 60 frames per
                // second.
                if (currentFrame == 200)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 19 adds 150 gold, earns one gold on every even count, tries a miner every 150 counts
    /// without stalling, and then runs pairs and trios at checkpoints that all end in 1, in a
    /// 3701-count cycle.
    /// </summary>
    IEnumerator Mission19()
    {
        uint currentFrame = 0;
        // Added once, before the first yield, on top of the existing balance.
        GameBehaviour.instance.currentGoldP2 += 150;


        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;
                // The income runs on even counts, but every stalling checkpoint in this method is
                // odd, from 401 to 3101. While stalled, the count only reaches odd values, so this
                // line adds nothing until the stall ends; the 2401 block has its own one-gold
                // grant.
                if ((currentFrame % 2) == 0)
                {
                    GameBehaviour.instance.currentGoldP2 += 1;
                }

                // This test is tried on multiples of 150: 150, 300 and so on up to 3600, which is
                // 24 values per cycle. It is skipped when gold is 30 or less. No stalling
                // checkpoint is a multiple of 150, so a stall never repeats this activation.
                if (((currentFrame % 150) == 0) && (GameBehaviour.instance.currentGoldP2 > 30))
                {
                    UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("GoldMiner").GetComponent<UnitCommonBehaviour>();
                    unit.Activate(Random.Range(1, 6), false);
                }

                if(currentFrame == 401)
                {
                    // Two Defenders for more than 560. By count 401, this method has supplied 150
                    // plus 200 from the even counts 2 to 400, which is 350, so the test passes on
                    // time only if the balance started above 210.
                    if (GameBehaviour.instance.currentGoldP2 > 560)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Defender").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
               

                // Archer pairs at counts 431, 461 and 491, each at more than 120, twice the 60 per
                // Archer used in Mission15.
                if (currentFrame == 431)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 461)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 491)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 120)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Archer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // A Rogue pair at more than 150, then at 1301 three Pikemen with first arguments
                // 2, 3 and 4 at more than 225, which is 75 per Pikeman.
                if(currentFrame == 1001)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 150)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Rogue").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 1301)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 225)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pikeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // An Axeman pair at more than 240, then Pyromancer and IceMage trios at more than
                // 360 each, which is 120 per unit.
                if (currentFrame == 1501)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Axeman").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 1801)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 360)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Pyromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2101)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 360)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("IceMage").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                if (currentFrame == 2401)
                {
                    // Added inside the block, before the test, so a stall at 2401 gains one gold
                    // per stalled frame. On a passing frame the grant still stays in the balance.
                    GameBehaviour.instance.currentGoldP2 += 1;

                    if (GameBehaviour.instance.currentGoldP2 > 300)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("MadBomber").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("MadBomber").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Ninja trio with first arguments 1, 3 and 5 at more than 540, three times the
                // single-Ninja bar of 180 used in Mission13.
                if (currentFrame == 2801)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 540)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Ninja").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Ninja").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Ninja").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // A Lancer pair at more than 420, matching Mission16's pair bar.
                if (currentFrame == 3101)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 420)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Lancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Resets at 3701. The next pass starts at 1, so the 150-count miner rhythm and the
                // even-count income start again from the beginning of the cycle.
                if (currentFrame == 3701)
                {
                    currentFrame = 0;
                }
            }

        }
    }

    /// <summary>
    /// Mission 20 adds one gold on every unpaused frame and runs Demons, at 250 gold per unit, and
    /// Necromancer trios and pairs, at 120 gold per unit, in a 3500-count cycle. Because income
    /// continues while stalled, each stall here ends once the balance has risen far enough.
    /// </summary>
    IEnumerator Mission20()
    {
        uint currentFrame = 0;

        while (GameSceneLoader.Instance.getGameInProgress() == true)
        {
            yield return null;

            if (GameBehaviour.instance.isPaused == false)
            {
                currentFrame++;
                // This runs before the checkpoints and on every stalled frame, so a stall lasts at
                // most the shortfall plus one frame. For example, with 240 after this grant at
                // count 300, the tests on 240 through 250 fail, and 251 passes, 11 frames late.
                GameBehaviour.instance.currentGoldP2 += 1;

                if (currentFrame == 300)
                {
                    // The first Demon needs more than 250. Starting from 0, the per-frame income
                    // alone gives 300 by count 300, enough to pass on time.
                    if (GameBehaviour.instance.currentGoldP2 > 250)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Demon").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }
                // Three Necromancers with first arguments 1, 3 and 5 need more than 360; then at
                // 1300 two with 2 and 4 need more than 240.
                if (currentFrame == 1200)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 360)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }



                if (currentFrame == 1300)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 240)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Necromancer").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // A Demon pair at more than 500 at count 2000, and a Demon trio at more than 750
                // at count 3000, both keeping the 250-per-Demon rate.
                if (currentFrame == 2000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 500)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Demon").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(2, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Demon").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(4, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                if (currentFrame == 3000)
                {
                    if (GameBehaviour.instance.currentGoldP2 > 750)
                    {
                        UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Demon").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(1, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Demon").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(3, false);
                        unit = UnitObjectPool.instance.GetObjectForType("Demon").GetComponent<UnitCommonBehaviour>();
                        unit.Activate(5, false);
                    }
                    else
                    {
                        currentFrame--;
                    }
                }

                // Resets at 3500. The per-frame income keeps running from the same balance into
                // the next pass.
                if (currentFrame == 3500)
                {
                    currentFrame = 0;
                }
            }

        }
    }

}
