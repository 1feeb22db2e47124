using UnityEngine;

/// <summary>
/// Movement runs in two modes. While the Rigidbody2D is simulated, physics moves the enemy after a
/// knockback or death push. Otherwise the script moves it by hand with its own gravity and bounce.
/// </summary>
public class EnemyMovement : EnemyCommon
{
    //Events
    public delegate void EnemyEvent(int enemyID, EnemyStats stats);
    public static event EnemyEvent onPurchase; //When the enemy buys bread

    /// <summary>
    /// Added to _velocity every second. _velocity is then added to y once per frame, not scaled by
    /// deltaTime.
    /// </summary>
    public float gravity = -1f; //Default value is -1
    public Speed speed = Speed.Normal; //Speed of enemy
    public float groundPlane; //Ground level for enemy
    public float enterSpeed = 1f, exitSpeed = 1.5f; //Entering and exiting the scene speed (default 1 and 1.5)
    public float bouncePower = 5f; //Bounce when it hits the ground, if 0 then it will just slide
    public float slideFrameSpeed = 1f; //If the enemy is sliding, the current frame index will change to the next after X amount of seconds
    public float endPoint; //X point on screen to compare to
    public float restDelay = 2f; //Once the enemy is standing still (resting), after X seconds it will start moving again
    public float deathDelay = 2f; //Waits X amount of seconds before destroying the enemy after dying
    public int jogMax = 3; //How many jogs for a jogger

    protected float _velocity;
    protected float _deathTimer;
    /// <summary>
    /// Stats.BreakTime compares against this count to decide when a rester stops.
    /// </summary>
    protected int _moves; //How many times the enemy has bounced on the ground, resets back to 0 once it rests
    protected float _restTime;
    protected int _jogCount;
    protected Speed _defaultSpeed = Speed.Normal;
    protected float _slideTime;

    //Properties
    public bool isEntering { get; protected set; } //Is the enemy entering the scene from the right? Default is true
    public float SpawnPoint { get; set; } //Set by the enemy manager
    public bool isResting { get; protected set; } //Stops moving X to the left once bottom has been reached

    //Methods
    protected void OnEnable()
    {
        GameManager.onGameOver += OnGameOver;
    }

    protected void OnDisable()
    {
        GameManager.onGameOver -= OnGameOver;
    }

    protected virtual void Start()
    {
        //Enemy is entering scene
        isEntering = true;

        //Default speed for the enemy is the normal speed set in the inspector
        _defaultSpeed = speed;
    }

    protected virtual void Update()
    {
        //While the game is paused, do not go through any updates
        if (GameManager.isPaused) return;

        // Dead enemies skip movement entirely and only run the despawn timer below.
        if (Stats.isAlive) //Alive
        {
            //If 2D rigidbody is simulated (pushed for death animation)
            if (_r.simulated) //Rigidbody2D simulated
            {
                //If enemy is outside screen, halt x velocity
                if (_r.velocity.x < 0 && _t.position.x <= endPoint)
                {
                    // Stops the knockback from pushing the enemy past the endPoint line while
                    // keeping its vertical fall.
                    _r.velocity = new Vector2(0, _r.velocity.y);
                }

                //Once y velocity reaches the groundplane
                if (_r.velocity.y < 0 && _t.position.y <= groundPlane)
                {
                    //Disable 2D rigidbody simulation and exit method
                    _r.simulated = false;
                    // Returning here skips the manual update for one frame, so hand movement
                    // resumes from the landing position on the next frame.
                    return;
                }
            } 
            else //Rigidbody2D is NOT simulated
            {
                //Get velocity
                _velocity += gravity * Time.deltaTime; //Velocity/gravity pulling down

                //When the enemy is going to the groundplane and velocity is falling
                if (_t.position.y <= groundPlane && _velocity < 0f)
                {
                    //If the enemy is NOT resting
                    if (!isResting)
                    {
                        //If moves between bounces is reached
                        if (Stats.BreakTime(_moves))
                        {
                            // The count resets before resting, so the next rest comes after
                            // another movesUntilRest moves.
                            _moves = 0; //Set moves back to 0
                            isResting = true; //Set resting state to true
                        }
                        else //Has not reached moves before bounces yet
                        {
                            //Move velocity to the bounce power
                            _velocity = bouncePower;

                            //If the bounce power is 0 then it will slide
                            if (bouncePower == 0)
                            {
                                //Start slide timer
                                _slideTime += Time.deltaTime;

                                //When the slide time has reached the slide frame time
                                if(_slideTime >= slideFrameSpeed)
                                {
                                    //Set slide time back to 0
                                    _slideTime = 0f;
                                    // A sliding enemy touches ground every frame, so frames
                                    // advance on the slide timer instead of on each landing.
                                    HitGround(); //Go to the next animation frame                                 
                                }
                            }
                            else //The bounce power is not 0
                            {
                                HitGround(); //Go to the next animation frame
                            }
                        }
                    }
                    else //The enemy is resting
                    {
                        _velocity = 0; //Set velocity back to 0 so that it does not glitch out
                    }
                }

                //If the enemy is a guarder and the enemy is guarding
                if(Stats.isGuarder && Guarder.isGuarding) //Guarder guarding
                {
                    // The rest timer does not run while guarding, so rest lasts the whole guard
                    // window and only then counts down restDelay.
                    isResting = true; //Be in the resting state
                }
                else if (isResting) //Is resting so start the resting timer
                {
                    //Start resting timer
                    _restTime += Time.deltaTime;

                    //Once the resting time has reached the rest delay
                    if (_restTime >= restDelay)
                    {
                        //Set resting time back to 0 and set resting state back to false (so enemy can move again)
                        _restTime = 0f;
                        isResting = false;
                    }
                }

                //Position
                Vector3 pos = _t.position;
                // _velocity is per frame, so a bounce of 5 lifts the enemy 5 units on the first
                // frame before gravity slows it.
                pos.y += _velocity; //Velocity y for jumping

                //If the enemy is resting, then no x velocity, else if/else is based on whether the enemy is entering or exiting
                pos.x += isResting ? 0f : (isEntering ? -enterSpeed : exitSpeed) * MoveSpeed() * Time.deltaTime;
                _t.position = pos; //Set current position back to the variable

                //Is the enemy entering?
                if (isEntering)
                {
                    //End point so enemy is fully in the screen
                    if (_t.position.x <= endPoint)
                    {
                        //Not entering screen anymore
                        isEntering = false;
                        // isEntering is cleared first, so this block and the purchase run only
                        // once per enemy.
                        Animation.ExitSort(); //Exiting sorting layer

                        //Sprinters will start running after a while
                        if (Stats.isSprinter)
                        {
                            speed = Speed.Fast;
                        }

                        //Self-soothers will walk slowly after a while
                        if (Stats.isSelfSoother)
                        {
                            speed = Speed.Slow;
                        }

                        // The purchase fires at the moment the enemy reaches endPoint. Listeners
                        // get the enemy's ID and stats.
                        BoughtBread(); //Purchase
                    }
                } else if (_t.position.x >= SpawnPoint) //Delete enemy after exiting
                {
                    //Prevent errors, remove enemy via enemy manager
                    EnemyManager.Instance.Remove(Stats.isHoldingBread, gameObject);
                }
            }
        }
        else //Enemy is dead
        {
            _deathTimer += Time.deltaTime;
            if (_deathTimer >= deathDelay) //Destroy dead body after delay
            {
                // This is called every frame until the manager removes the object. Passing false
                // means a dead enemy never counts as leaving with bread.
                EnemyManager.Instance.Remove(false, gameObject);
            }
        }
    }

    /// <summary>
    /// When the enemy purchases a bread, invoke everything that is in the OnPurchase action event method
    /// </summary>
    protected void BoughtBread()
    {
        onPurchase?.Invoke(Animation.EnemyID, Stats);
    }

    //Updates when the enemy is either entering or walking along the ground to run the animations
    protected void HitGround()
    {
        //Next frame in animation
        Animation.NextFrame();

        //Move count goes up
        _moves++;

        //For jogger only
        if (Stats.isJogger)
        {
            // Every jogMax landings the jogger gets one landing at Fast speed. The next landing
            // resets it to its default speed.
            _jogCount++;
            if (_jogCount >= jogMax)
            {
                _jogCount = 0;
                speed = Speed.Fast;
                Animation.SetBusy("Speed", false);
            }
            else
            {
                speed = _defaultSpeed;
            }
        }
    }

    protected float MoveSpeed()
    {
        switch (speed)
        {
            case Speed.Slow: return 0.75f;
            case Speed.Normal: return 1f;
            case Speed.Fast: return 2f;
        }
        // Unknown speed values stop horizontal movement.
        return 0f;
    }

    //Assigned by enemy attack mechanic
    public void Knockback(Vector2 force)
    {
        if (Stats.isAlive)
        {
            // Hands control to physics. Update turns simulation off again once the enemy falls
            // back to groundPlane.
            _r.simulated = true;
            // Clears the old velocity so impulses do not stack.
            _r.velocity = Vector2.zero;
            _r.AddForce(force, ForceMode2D.Impulse);
        }
    }

    protected void OnGameOver(bool success, int rating, int breadSold, int breadTaken, int totalEnemies, int monies)
    {
        // Stops the enemy from buying bread after the game ends. Without this flag, enemies walk
        // right and get removed at SpawnPoint.
        isEntering = false;
    }

    protected void OnDrawGizmosSelected()
    {
        Gizmos.DrawLine(new Vector3(0f, groundPlane), new Vector3(transform.position.x, groundPlane));
    }

    public void IncreaseSpeed()
    {
        //The higher the speed number, the faster the enemy moves
        switch (speed)
        {
            case Speed.Slow: speed = Speed.Normal; break; //From Slow to Normal
            case Speed.Normal: speed = Speed.Fast; break; //From Normal to Fast
        }
    }
}
