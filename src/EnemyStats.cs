using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyStats : EnemyCommon, IKillable //Killable for enemy attack
{
    //Enemy stat events
    public delegate void EnemyStatEvent(EnemyType type, bool holdingBread, int monies, Vector3 position, bool breadWasStolen);
    public static event EnemyStatEvent onDead; //Current monies, holding bread? Inbuilt setup to transfer properties

    //Random death noise variations
    public int deathSfxVariations;

    public GameObject noBreadSprite; //Thought bubble for when the player runs out of breads
    public float deathForce = 5f; //Y force (up into the air X amount of force *2) for death animation
    public string deathSfx = string.Empty; //Sound effects maker (e.g. death noise)
    public List<TraitType> traits = new List<TraitType>(); //Enemy traits for reset updated in a list
    public int movesUntilRest = 3; //How many walks until the thief has to rest
    
    public Transform targetPoint; //Enemy attack const point
    private bool _rester, _charger; //Traits that cannot be modified (so no properties)

    //Regular properties
    public int ID { get; set; } //Set by enemy manager
    public int CurrentHealth { get; set; }
    public int MaxHealth { get; set; }
    public bool isAlive => CurrentHealth > 0; //Current health check

    public bool isHoldingBread { get; private set; } //Is holding a bread called outside the enemy movement

    //Enemy monies when killed
    public int PocketChange { get; set; } //Set by enemy manager
    public int PayoutMonies { get; set; } //Set by enemy manager

    //Animation property type
    public EnemyType Type => Animation.type;

    public Transform Transform => _t; //Permits access to the transform component normally not visible to other scripts

    public bool isBeingAttacked { get; set; } //Gumball machine ammo attack
    public Transform TargetPoint => targetPoint; //Enemy attack target point

    //Will die from the pending attack, unless a shield or guard blocks it
    public bool isGoingToDie
    {
        get
        {
            // Only a pending hit on an enemy with 1 health counts, so the check assumes one damage
            // per hit.
            bool goingToDie = isBeingAttacked && CurrentHealth == 1;

            if (hasShield)
            {
                goingToDie = false;
            }

            if (isGuarder)
            {
                // isAboutToGuard is included so a hit landing just after the guard starts is not
                // counted as a kill.
                if (Guarder.isGuarding || Guarder.isAboutToGuard)
                {
                    goingToDie = false;
                }
            }

            return goingToDie;
        }
    }

    public bool isThief { get; private set; } //Steals bread
    public bool isBurglar { get; private set; } //Special thief which appears after blowing up slime box

    public bool StealsBread => isThief || isBurglar; //Encapsulates isThief and isBurglar together in one property

    public bool isSprinter { get; private set; } //Sprinter starts running after a while
    public bool isJogger { get; private set; } //Jogs (bounces), speed increases after jogging X amount of times
    public bool isSelfSoother { get; private set; } //Get slower after a while
    public bool hasShield { get; private set; } //Sheild for one attack
    public bool isCaster { get; private set; } //Lasers

    public bool isGuarder { get; private set; } //Blocks attacks for a short amount of time

    private void Start()
    {
        noBreadSprite.SetActive(false);

        //List for all kinds of traits
        foreach (TraitType t in traits)
        {
            switch (t)
            {
                case TraitType.Thief: isThief = true; break;
                case TraitType.Burglar: isBurglar = true; break;
                case TraitType.Sprinter: isSprinter = true; break;
                case TraitType.Jogger: isJogger = true; break;
                case TraitType.SelfSoother: isSelfSoother = true; break;
                case TraitType.Shield: hasShield = true; break;
                case TraitType.Guarder: isGuarder = true; break;
                case TraitType.Caster: isCaster = true; break;
                case TraitType.Rester: _rester = true; break;
                case TraitType.Charger: _charger = true; break;                
            }
        }
    }
    
    /// <summary>
    /// When the enemy gets attacked, take a damage amount and multiplier for the monies
    /// </summary>
    public void TakeDamage(int amount, float multiplier)
    {
        if (isAlive) //Can only be attacked while alive
        {
            //Discover enemy if completely intact
            if(CurrentHealth == MaxHealth)
            {
                // Runs only on the first hit taken at full health.
                UserManager.DiscoverEnemy(EnemyManager.Instance.Get(ID));
            }

            // Cleared before the guard and shield checks, so a blocked attack also ends the
            // pending state.
            isBeingAttacked = false; //Setting the bool for pending attack is now set back to false

            //If enemy is a guarder
            if(isGuarder)
            {
                //And is currently guarding
                if (Guarder.isGuarding)
                {
                    // Guarding blocks the hit completely, and the shield is kept.
                    return; //Cannot attack guarder
                }
            }

            //Shield check
            if (hasShield)
            {
                // The shield absorbs exactly one hit, whatever the damage amount.
                hasShield = false;
                return;
            }

            //If not, take damgage amount
            CurrentHealth -= amount; 

            //When health runs out
            if (!isAlive) //Death
            {
                _r.simulated = true; //Enable rigidbody to fly up
                _r.velocity = Vector2.zero; //Set velocity to zero first so an old velocity does not get added to the new velocity
                // An upward impulse while simulated gives the death arc. EnemyMovement leaves the
                // body alone and only counts down to removal.
                _r.AddForce(new Vector2(0f, deathForce), ForceMode2D.Impulse); //Add force into the air

                //Play sounds if serialized
                if(deathSfx.Length > 0)
                {
                    string sfx = deathSfx;

                    //If there are death sfx variations, add a random variation number
                    if(deathSfxVariations > 0)
                    {
                        // Range with ints excludes the maximum, so with 3 variations the suffix is
                        // 1 to 3, for example "death2".
                        sfx += UnityEngine.Random.Range(1, deathSfxVariations + 1); //Maximum amount is exclusive            
                    }

                    AudioManager.PlaySFX(sfx);
                }

                //Send signal back to the enemy spawn manager when the enemy is killed and deleted
                onDead?.Invoke(Animation.type, isHoldingBread, PocketChange + Mathf.FloorToInt(PocketChange * multiplier), _t.position + new Vector3(0f, 0.5f), isBurglar);
            }
            else //Still alive, change to hurt animation once resistance has not been reached yet
            {
                Animation.SetBusy("Hit", true); //Ready for the right frame to hurt to play off of this parameter

                // Each non-lethal hit speeds a charger up one step, up to Fast. Fast stays Fast.
                if (_charger)
                {
                    //The higher the speed number, the faster the enemy moves
                    switch (Movement.speed)
                    {
                        case Speed.Slow: Movement.speed = Speed.Normal; break; //From Slow to Normal
                        case Speed.Normal: Movement.speed = Speed.Fast; break; //From Normal to Fast
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true once the enemy will need to start resting
    /// </summary>
    public bool BreakTime(int moves)
    {
        // Only resters ever rest. The check becomes true once moves reaches movesUntilRest, for
        // example the third move when the limit is 3.
        return _rester && !(moves < movesUntilRest);
    }

    public void NoBreads()
    {
        StartCoroutine(BreadIcon());
    }

    /// <summary>
    /// Toggle off and on after 2 seconds
    /// </summary>
    private IEnumerator BreadIcon()
    {
        // A repeated call starts another coroutine, and the first one to finish hides the icon
        // early.
        noBreadSprite.SetActive(true);
        yield return new WaitForSeconds(2);
        noBreadSprite.SetActive(false);
    }

    public void SetBread(bool holding)
    {
        isHoldingBread = holding;

        //When enemy is holding a bread, change frame to holding a bread animation
        if (holding)
        {
            // Moves the animation to the holding-bread frame, once per call with true.
            Animation.NextFrame();
        }
    }
}
