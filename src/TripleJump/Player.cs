/*
 * Runs one triple jump attempt as a string state machine driven from Update. The player runs while
 * taps raise speed, a swipe starts three timed hops, and the landing position becomes the jumped
 * distance. SetAnimation reads ControlGame's Phase every frame to pick the animation, and for
 * "run" also the state, while the jump code writes Phase back as it advances. Trigger colliders
 * matched by name lock the speed, open the jump window, show feedback or cause a foul. Swipes from
 * ControlIntputs.GetSwipe are stored per hop, and DefineJumpDistance turns them into the last
 * hop's target.
 */
using UnityEngine;

namespace TripleJump
{
    public class Player : MonoBehaviour
    {
        [SerializeField] private HUD refHUD;
        [SerializeField] private Animator refAnimator;
        [SerializeField] private ControlGame refControlGame;
        [SerializeField] private ControlIntputs controlInput;
        [SerializeField] private Animator holderAnimator;
        [SerializeField] private GameObject jumpFeedback;
        [SerializeField] private ParticleSystem dashFeedback;
        [SerializeField] private GameObject runLockFeedback;
        [SerializeField] private GameObject foulFeedback;
        [SerializeField] private ParticleSystem dustParticle;
        [SerializeField] private SoundEvent voices;

        /// <summary>
        /// Forward distance per jump id for DefineJumpDistance; for id 2 it is scaled by swipe
        /// power.
        /// </summary>
        private float[] maxXJumpDistance = new float[] { 8.7f, 0, 12.22f };
        private float runSpeed = 0.10f;
        private float moveSpeed = 0.10f;
        /// <summary>
        /// Values used are prepare, run, runLocked, jump1, jump2, jump3 and end.
        /// </summary>
        private string state = "prepare";
        private bool canJump;
        private int currentJump;
        /// <summary>
        /// One swipe per hop; a null slot means that hop got no swipe.
        /// </summary>
        private Swipe[] jumpsSwipe = new Swipe[3];
        private Vector3 finalPosJump;
        private float currentXJump;
        private float currentYJump;
        private float currentTime;
        private float timeToJump;
        private Vector3 initialJumpPos;
        private bool isOnFinalJump = false;
        private float distanceJumped = 0;
        private float offSetJump = 2.9f;
        private bool showFeedback;
        private bool hasOffset;

        // Use this for initialization
        void Start()
        {
            foulFeedback.SetActive(false);
            runLockFeedback.SetActive(false);
            jumpFeedback.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            SetAnimation();

            if (showFeedback) jumpFeedback.SetActive(true);
            else jumpFeedback.SetActive(false);

            if (state == "run")
            {
                ControlRun(true);
                // The run slider goes from 0.1 / 0.75 at the start up to 1 at the 0.75 speed cap.
                refHUD.SetRunSlider(runSpeed / 0.75f);
            }
            else if (state == "runLocked")
            {
                ControlRun(false);
            }
            else if (state == "jump1" || state == "jump2" || state == "jump3")
            {
                ControlJump();
            }
        }

        /// <summary>
        /// Moves only x, interpolating from the hop's start to its target over timeToJump seconds
        /// of scaled time. The 0.25 time scale set on entering jump3 therefore stretches that hop
        /// to about four times as long in real time.
        /// </summary>
        private void ControlJump()
        {
            currentTime += Time.deltaTime;
            currentXJump = Mathf.Lerp(initialJumpPos.x, finalPosJump.x, currentTime / timeToJump);
            transform.position = new Vector3(currentXJump, transform.position.y, transform.position.z);

            Swipe currentSwipe = controlInput.GetSwipe(true); //true if wait the swipe to finish, false if dont.

            // A swipe counts once per hop: in jump2 it fills slot 1; in jump3 it fills slot 2 and
            // recomputes the target from the current position while currentTime keeps running.
            if (canJump && currentSwipe != null)
            {
                if (state == "jump2" && jumpsSwipe[1] == null)
                {
                    canJump = false;
                    jumpsSwipe[1] = currentSwipe;
                    refHUD.SetJumpSlider(ScreenDistance(currentSwipe.DistanceY), 1);
                }
                else if (state == "jump3" && jumpsSwipe[2] == null)
                {
                    canJump = false; 
                    jumpsSwipe[2] = currentSwipe;
                    refHUD.SetJumpSlider(ScreenDistance(currentSwipe.DistanceY), 2);
                    DefineJumpDistance(2);
                }
            }

            // When jump1 ends, jump2 starts with another 8.7 unit hop. When jump2 ends, jump3
            // starts with a slowed one-unit hop that waits for the last swipe. When jump3 ends,
            // the try ends after twice the hop time.
            if (currentTime >= timeToJump)
            {
                int index = 0;

                if (state == "jump3")
                {
                    dustParticle.Play();
                    state = "end";
                    Invoke("EndTry", timeToJump * 2);
                    Time.timeScale = 1;
                }
                else if (state == "jump2")
                {
                    initialJumpPos = transform.position;
                    state = "jump3";
                    refControlGame.Phase = "jump3";
                    DefineJumpDistance(1);
                    currentTime = 0;
                    index = 2;
                    canJump = true;
                    holderAnimator.Play("JumpMoviment3");
                }
                else if (state == "jump1")
                {
                    initialJumpPos = transform.position;
                    state = "jump2";
                    refControlGame.Phase = "jump2";
                    DefineJumpDistance(0);
                    currentTime = 0;
                    index = 1;
                    canJump = true;
                    holderAnimator.Play("JumpMoviment2");
                }

                // A hop that starts without its swipe gets an empty slider; in the jump3 branch,
                // index stays 0, so the first hop's slot is checked.
                if (jumpsSwipe[index] == null)
                {
                    refHUD.SetJumpSlider(0, index);
                }
            }
        }

        void AllowJump()
        {
            canJump = true;
        }

        void EndTry()
        {
            distanceJumped = 14 + ((transform.localPosition.x - 21.92f) * 4 / 10.32f); // 4 metros da origem até o primeiro salto e 10.32 até o segundo.
            // Example: x at 32.24 gives 14 + 10.32 × 4 / 10.32 = 18 and plays the success voice;
            // distances above 15 and below 16 play no voice.
            if (distanceJumped <= 15) voices.PlayVoice("fail");
            if (distanceJumped >= 16) voices.PlayVoice("sucess");
            Invoke("EndGame", 2f);
        }

        private void ControlRun(bool canAccelerate)
        {
            // Counts taps since the last ResetTouchCount: 30 taps give 0.4, and 65 or more reach
            // the 0.75 cap. In runLocked the speed stays at whatever it had reached.
            if (canAccelerate)
                runSpeed = 0.100f + (controlInput.GetTapsOnScreen() * 0.01f);

            if (runSpeed > 0.75f) runSpeed = 0.75f;

            moveSpeed = runSpeed * 0.5f;
            this.dashFeedback.startSpeed = moveSpeed * 10f;

            // Dash particles start once moveSpeed passes 0.15, that is, a runSpeed above 0.3, or
            // more than 20 taps.
            if(moveSpeed > 0.15f && !this.dashFeedback.isPlaying)
                this.dashFeedback.Play();

            // Multiplying by deltaTime and desiredFrameRate makes moveSpeed the distance per frame
            // at that frame rate, whatever the actual frame rate is.
            transform.position = new Vector3(transform.position.x + moveSpeed * Time.deltaTime * GameManager.desiredFrameRate, transform.position.y, transform.position.z);
            // canJump is set by the GreenLine trigger; the first finished swipe after that starts
            // the first hop.
            if (canJump)
            {
                Swipe currentSwipe = controlInput.GetSwipe(true);
                if (currentSwipe != null)
                {
                    canJump = false;
                    Invoke("AllowJump", timeToJump * 0.5f);
                    jumpsSwipe[currentJump] = currentSwipe;
                    state = "jump1";
                    DefineJumpDistance(0);
                    holderAnimator.Play("JumpMoviment1");
                    refControlGame.Phase = "jump1";
                    initialJumpPos = transform.position;
                    jumpsSwipe[0] = currentSwipe;
                    refHUD.SetJumpSlider(ScreenDistance(currentSwipe.DistanceY), 0);
                    this.dashFeedback.Stop();
                }
                
            }
        }

        /// <summary>
        /// Every hop lasts 0.83 seconds of scaled time. Id 0 targets 8.7 units ahead, id 1 one unit
        /// ahead in quarter-speed time, and id 2 restores normal time and scales 12.22 units by
        /// swipe power.
        /// </summary>
        private void DefineJumpDistance(int jumpId)
        {
            timeToJump = 0.83f;

            if (jumpId == 0)
            {
                finalPosJump = new Vector3(transform.position.x + maxXJumpDistance[jumpId], transform.position.y, transform.position.z);
            }
            else if (jumpId == 1)
            {
                Time.timeScale = 0.25f;
                finalPosJump = new Vector3(transform.position.x + 1f, transform.position.y, transform.position.z);
            }
            else if (jumpId == 2)
            {
                Time.timeScale = 1;
                float resultPower = 0;
                float dashBonus = runSpeed / 0.75f;

                // Each stored swipe's vertical length, as a share of 0.75 screen heights, is
                // weighted by 0.33 and the sum is multiplied by run speed over 0.75. Three 720
                // pixel swipes on a 1920 pixel screen give 0.5 each, 0.495 in total, and at full
                // speed a hop of about 6.05 units.
                foreach (Swipe swipe in this.jumpsSwipe)
                {
                    if (swipe != null)
                    {
                        float power = ScreenDistance(swipe.DistanceY);
                        resultPower += power  * 0.33f;
                    }
                }

                resultPower *= dashBonus;

                finalPosJump = new Vector3(transform.position.x + maxXJumpDistance[jumpId] * resultPower, transform.position.y, transform.position.z);
            }

        }

        float ScreenDistance(float pixelDistance)
        {
            // On a 1920 pixel tall screen, a 1440 pixel swipe counts as 1, and longer swipes give
            // more than 1.
            float screenHeight = Screen.height * 0.75f;
            return pixelDistance / screenHeight;
        }

        void SetAnimation()
        {
            switch (refControlGame.Phase)
            {
                case "run":
                    refAnimator.Play("Run");
                    refAnimator.speed = this.runSpeed * 10;
                    state = "run";
                    refHUD.ShowRunSlider();
                    break;

                case "jump1":
                    refAnimator.Play("FirstJump");
                    // Applied once: the body moves down by offSetJump, the camera offset rises by
                    // the same amount, and the dash particles keep the old height.
                    if (!this.hasOffset)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y - offSetJump, transform.position.z);
                        Camera.main.GetComponent<Utils.CameraHardFollow>().cameraOffset.y += offSetJump;
                        this.dashFeedback.transform.position = new Vector3(transform.position.x, transform.position.y + this.offSetJump, transform.position.z);
                        hasOffset = true;
                    }
                   
                    refAnimator.speed = 1;
                    break;
                case "jump2":
                    refAnimator.Play("SecondJump");
                    refHUD.ShowJumpSlider(1);
                    break;
                case "jump3":
                    // Guarded so the third-jump animation and slider start only once, not every
                    // frame.
                    if (!isOnFinalJump)
                    {
                        refAnimator.Play("ThirdJump");
                        isOnFinalJump = true;
                        refHUD.ShowJumpSlider(2);
                    }

                    break;

                case "end":
                    break;
            }
        }

        /// <summary>
        /// Called from the LockSpeed trigger; later frames keep moving at the speed already reached
        /// but ignore taps.
        /// </summary>
        void LockRun()
        {
            state = "runLocked";
            refControlGame.Phase = "runLocked";
            this.runLockFeedback.SetActive(true);
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            // FailedJump causes a foul only while still running; once airborne, it only hides the
            // jump feedback.
            if (other.name == "FailedJump")
            {
                this.showFeedback = false;
                if (state == "run" || state == "runLocked")
                {
                    Camera.main.GetComponent<Utils.CameraHardFollow>().canFollow = false; //para a camera
                    refControlGame.Phase = "fail";
                    foulFeedback.SetActive(true);
                    this.voices.PlayVoice("failJump");
                    this.canJump = false;
                }
            }
            if (other.name == "LockSpeed")
            {             
               LockRun();
            }
            // GreenLine opens the swipe window that ControlRun checks.
            if (other.name == "GreenLine")
            {
                canJump = true;
            }
            if (other.name == "PrepareJump")
            {
                this.showFeedback = true;
                this.runLockFeedback.SetActive(false);
            }
        }

        private void EndGame()
        {
            // Hands the distance computed in EndTry to the game controller.
            ControlGame.instance.EndTry(distanceJumped);
        }
    }
}
