/*
 * Drives one track system. It picks a ring spawn manager for the game mode, polls keyboard and
 * touch input, and turns left or right presses into 60-degree track rotations spread over frames.
 * rotationDegreesLeft holds the rotation still owed, and positive values turn the track by
 * negative angles. Each frame the spawner updates, the inputs update and the owed rotation
 * advances; only then is new input read. The sign of SystemXOffset picks the side: negative marks
 * the left system for input, and positive takes the rhythm RightMap.
 */
using Assets.Scripts.GameSettings;
using Assets.Scripts.Input;
using Assets.Scripts.RingSpawnManager;
using UnityEngine;

namespace Assets.Scripts
{
    public class SystemController : MonoBehaviour
    {
        public GameObject PlayerStar;
        public GameObject Track;
        public float SystemXOffset;

        private Track trackClass;
        private IInputController keyboardInputManager, touchInputManager;
        private float rotationDegreesLeft;
        private ContinuousRingSpawnManager spawnManager;

        /// <summary>
        /// Forwards to Track.ClearRings, which reaches only the first BombRange rings.
        /// </summary>
        public void ClearEntities(bool obstacleOnly)
        {
            trackClass.ClearRings(obstacleOnly);
        }

        void Start()
        {
            // Keyboard input is built once here; the touch controller is fetched in Update
            // instead.
            keyboardInputManager = new KeyboardInputController(SystemXOffset < 0);
            rotationDegreesLeft = 0;
            trackClass = Track.GetComponent<Track>();

            switch (GameModeManager.CurrentGameMode)
            {
                case GameModes.Arcade:
                    spawnManager = new RandomContinuousRingSpawnManager(trackClass);
                    break;
                case GameModes.Classic:
                    spawnManager = new RandomContinuousRingSpawnManager(trackClass);
                    break;
                case GameModes.Rhythm:
                    RhythmModeSettings gameSettings = RhythmModeSettings.GetInstance();
                    // With SystemXOffset exactly zero this takes LeftMap.
                    spawnManager = new ControlledContinuousRingSpawnManager(trackClass, (SystemXOffset > 0) ? gameSettings.RightMap : gameSettings.LeftMap);
                    break;
                default:
                    spawnManager = new RandomContinuousRingSpawnManager(trackClass);
                    break;
            }
        }

        void Update()
        {
            spawnManager.Update();

            keyboardInputManager.Update();

            // Fetched on the first Update rather than in Start, and kept afterwards.
            if(touchInputManager == null)
            {
                touchInputManager = ButtonInputController.GetInstance(SystemXOffset < 0);
            }
            touchInputManager.Update();

            if(rotationDegreesLeft != 0)
            {
                // Turns at RotationSpeed degrees per second. When the remainder fits in this
                // frame's step it is applied exactly, so the track lands on a multiple of 60
                // without overshooting, and the star's tilt is reset.
                float thisFrameRotationDegree = GeneralSettings.Track.RotationSpeed * Time.deltaTime;
                if (Mathf.Abs(rotationDegreesLeft) <= thisFrameRotationDegree)
                {
                    trackClass.Rotate(-rotationDegreesLeft);
                    rotationDegreesLeft = 0;
                    PlayerStar.GetComponent<PlayerStarController>().ResetStarRotation();
                }
                else
                {
                    if (rotationDegreesLeft > 0)
                    {
                        trackClass.Rotate(-thisFrameRotationDegree);
                        rotationDegreesLeft -= thisFrameRotationDegree;
                    }
                    else
                    {
                        trackClass.Rotate(thisFrameRotationDegree);
                        rotationDegreesLeft += thisFrameRotationDegree;
                    }
                }
            }

            if (PlayerStar.gameObject == null)
            {
                return;
            }

            // Input is accepted only while at most one lane step is owed, so no more than two
            // steps can queue. After a Left press (60) and some turning down to 40, a second Left
            // gives 100, and further presses are ignored until it falls to 60 or less.
            if (Mathf.Abs(rotationDegreesLeft) <= 60f)
            {
                PlayerStarController playerController = PlayerStar.GetComponent<PlayerStarController>();

                PossibleHorizontalRotations keyboardCurrentRotationState = keyboardInputManager.GetCurrentTrackRotationState();
                PossibleHorizontalRotations touchCurrentRotationState = touchInputManager.GetCurrentTrackRotationState();
                // Left wins when the two sources disagree, because it is checked first.
                if (keyboardCurrentRotationState == PossibleHorizontalRotations.Left ||
                    touchCurrentRotationState == PossibleHorizontalRotations.Left)
                {
                    if (rotationDegreesLeft == 0)
                    {
                        rotationDegreesLeft = 60f;
                        playerController.RotateToDegree(-45f);
                    }
                    else if (rotationDegreesLeft < 0)
                    {
                        // Reversing during a right turn: owed -40 plus 60 gives 20, so the track
                        // swings back and the star is levelled.
                        rotationDegreesLeft += 60f;
                        playerController.RotateToDegree(0);
                    }
                    else
                    {
                        rotationDegreesLeft += 60f;
                        playerController.RotateToDegree(-45f);
                    }
                }
                else if (keyboardCurrentRotationState == PossibleHorizontalRotations.Right ||
                    touchCurrentRotationState == PossibleHorizontalRotations.Right)
                {
                    if (rotationDegreesLeft == 0)
                    {
                        rotationDegreesLeft = -60f;
                        playerController.RotateToDegree(45f);
                    }
                    else if (rotationDegreesLeft > 0)
                    {
                        rotationDegreesLeft -= 60f;
                        playerController.RotateToDegree(0);
                    }
                    else
                    {
                        rotationDegreesLeft -= 60f;
                        playerController.RotateToDegree(45f);
                    }
                }
            }
        }
    }
}
