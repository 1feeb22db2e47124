using UnityEngine;

public class EnemyGuarder : EnemyCommon
{
    public float guardDelay = 5f, guardTime = 0.5f;
    private float _guardTime;
    private float _timer; //Internal timer

    //Properties
    public bool isGuarding { get; set; } //Checks if the enemy is guarding
    /// <summary>
    /// Becomes true 0.7 seconds before the guard starts, so an attack already in flight is treated
    /// as blocked. With guardDelay 5 it flips at a timer of 4.3.
    /// </summary>
    public bool isAboutToGuard => _timer >= guardDelay - 0.7f;

    /// <summary>
    /// The idle timer and the guard timer alternate. Only one of them advances per frame, and each
    /// resets to 0 when it hands over.
    /// </summary>
    private void Update()
    {
        //If the enemy is a guarder
        if (Stats.isGuarder)
        {
            //And is NOT guarding
            if (!isGuarding)
            {
                //Start timer
                _timer += Time.deltaTime;

                //Once timer has reached the guard delay time
                if (_timer >= guardDelay)
                {
                    //Set timer back to 0, change guarding state to true
                    _timer = 0f;
                    // EnemyMovement reads this each frame and holds the enemy in the resting state
                    // while it is true.
                    isGuarding = true;
                }
            }
            else //Is guarding
            {
                //Start guard time
                _guardTime += Time.deltaTime;

                //Once time has reach guard time
                if (_guardTime >= guardTime)
                {
                    //Set guard time back to 0 and set guarding state to false
                    _guardTime = 0f;
                    isGuarding = false;
                }
            }
        }
    }
}
