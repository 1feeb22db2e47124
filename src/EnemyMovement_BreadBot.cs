using System.Collections;
using UnityEngine;

/// <summary>
/// This enemy never reaches endPoint itself. It stops after a random delay and sends a drone, and
/// the purchase happens through DroneBoughtBread.
/// </summary>
public class EnemyMovement_BreadBot : EnemyMovement
{
    public float minDrone = 3f, maxDrone = 8f; //Random auto-attack drone min and max
    public GameObject dronePrefab; 
    public Transform droneSpawn;

    private EnemyDrone _drone; //Drone spawned
    private float _droneDelay; //Chosen randomly from min and max
    private float _droneTime;
    private bool _spawnedDrone;

    protected override void Start()
    {
        //Normal start for EnemyMovement
        base.Start(); 

        //Random pick
        _droneDelay = Random.Range(minDrone, maxDrone);
    }

    protected override void Update()
    {
        //Again, while the game is paused, do not update
        if (GameManager.isPaused) return;

        if (Stats.isAlive)
        {
            //Rigidbody2D simulated
            if (_r.simulated)
            {
                //Same stuff as the enemy movement
                if (_r.velocity.x < 0 && _t.position.x <= endPoint)
                {
                    _r.velocity = new Vector2(0, _r.velocity.y);
                }

                if (_r.velocity.y < 0 && _t.position.y <= groundPlane)
                {
                    _r.simulated = false;
                    return;
                }
            }
            else //Rigidbody2D is NOT simulated
            {
                 //Get velocity
                _velocity += gravity * Time.deltaTime;

                //When the enemy is going to the groundplane and velocity is falling
                if (_t.position.y <= groundPlane && _velocity < 0f)
                {
                    //If the enemy is NOT resting
                    if (!isResting)
                    {
                        //If moves between bounces is reached
                        if (Stats.BreakTime(_moves))
                        {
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
                                if (_slideTime >= slideFrameSpeed)
                                {
                                    //Set slide time back to 0
                                    _slideTime = 0f;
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

                //If not resting and has not spawned the drone yet
                if(!isResting && !_spawnedDrone)
                {
                    //Once the time is beyond the drone delay, auto spawn drone
                    if(_droneTime >= _droneDelay)
                    {
                        // Resting stops the bot's own walk. Because a drone exists, the rest timer
                        // below stays paused until the drone is gone.
                        isResting = true; //Stop walking
                        _spawnedDrone = true; //Spawned drone is now true
                        // The flag is set before spawning so only one drone is ever launched per
                        // bot.
                        SpawnDrone(); //Spawn drone
                    }
                    else //Increment spawn drone time
                    {
                        _droneTime += Time.deltaTime;
                    }
                } else if(isResting && !_drone && !Animation.isBusy) //Is resting but no drone nor drone spawning, resting timer
                {
                    _restTime += Time.deltaTime;
                    // Set again every frame while the timer runs.
                    Animation.SetBusy("Happy", false); //Every time the drone is gone, set the happy state to false

                    //Once the resting period has finished, enemy continues walk
                    if (_restTime >= restDelay)
                    {
                        _restTime = 0f;
                        isResting = false;
                    }
                }
                
                //Position
                Vector3 pos = _t.position;

                //Same as the regular enemy movement
                pos.y += _velocity;
                pos.x += isResting ? 0f : (isEntering ? -enterSpeed : exitSpeed) * MoveSpeed() * Time.deltaTime;
                _t.position = pos;

                //Enemy is not entering and exiting
                if (!isEntering && _t.position.x >= SpawnPoint)
                {
                    //Prevent errors
                    EnemyManager.Instance.Remove(Stats.isHoldingBread, gameObject);
                }
            }

        } else //Not alive
        {
            //Despawn
            _deathTimer += Time.deltaTime;
            if(_deathTimer >= deathDelay)
            {
                EnemyManager.Instance.Remove(false, gameObject);
            }
        }
    }

    /// <summary>
    /// Start waiting for the bot to finish the spawning animation before spawning the drone
    /// </summary>
    private void SpawnDrone()
    {
        //Start spawn drone animation
        Animation.SetBusy("SpawnDrone", true);
        StartCoroutine(WaitBusy());
    }

    /// <summary>
    /// Wait until the bot has finished the spawning animation
    /// </summary>
    private IEnumerator WaitBusy()
    {
        //Essentially wait until the animation is finished
        while(Animation.isBusy)
        {
            // Polls once per frame until the animator clears the busy flag. The drone appears
            // after the animation ends.
            yield return new WaitForEndOfFrame();
        }

        //Spawn drone
        GameObject drone = Instantiate(dronePrefab, droneSpawn.position, Quaternion.identity);

        //Drone's bot connection in order for drone to communciate back to the bot
        _drone = drone.GetComponent<EnemyDrone>();
        // The drone gets the bot's endPoint as its own stopping line.
        _drone.endPoint = endPoint;
        _drone.bot = this;
    }

    //Called once the drone has purchased bread
    public void DroneBoughtBread()
    {
        isEntering = false;
        // Mirrors what EnemyMovement does on reaching endPoint, including the sprinter and
        // self-soother speed changes.
        Animation.ExitSort(); //Change sorting animation back so that it follows the player

        //Trait speeds
        if (Stats.isSprinter)
        {
            speed = Speed.Fast;
        }
        if (Stats.isSelfSoother)
        {
            speed = Speed.Slow;
        }

        BoughtBread();
    }
}
