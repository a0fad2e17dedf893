/*
 * Runs one player-controlled character: its own key bindings move it, flip and animate a sprite
 * cut from an 8 by 6 sheet, push it back off terrain boxes, and fire projectiles. Initialize must
 * run before Update, since Update reads playerSprite and animationFrameCounts without a null
 * check. Each Update advances the animation clock, applies the Game.boolGoFast speed switch,
 * rebuilds the collision box, moves through the Walk methods, sets the idle facing on key release,
 * then picks the sheet frame. lookingDirection, written by movement and read by Shoot and
 * GetPlayerDirection, carries the facing between them, and Game.boolInvertDir swaps what each
 * movement key does.
 */
using System;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

public class Player : GameObject
{
    // Sprite and Texture
    private Sprite playerSprite;
    private Texture playerTexture;
    
    // Collision detection
    private FloatRect playerCollisionBox;
    /// <summary>
    /// Recomputed at the start of each Update from the sprite, before that frame's movement, so it
    /// lags the sprite by any move or push-back made since.
    /// </summary>
    public FloatRect PlayerCollisionBox => playerCollisionBox;
    public Sprite PlayerSprite => playerSprite;
    
    //Animation
    private float animationTime = 0.0f;
    /// <summary>
    /// animationTime gains this many units per second and its integer part is the frame counter, so
    /// the sheet plays at 15 frames per second; after 1 s the Right animation (8 frames) shows
    /// frame 15 % 8 = 7.
    /// </summary>
    private float animationSpeed = 15f;
    /// <summary>
    /// Its integer value is both the sheet row and the index into animationFrameCounts, so it must
    /// stay within the six AnimationPlayer members.
    /// </summary>
    public AnimationPlayer currentAnimation;
    /// <summary>
    /// Filled in Initialize and read by Update every frame.
    /// </summary>
    private int[] animationFrameCounts;
    
    // Keys for Movement and Shooting
    private Keyboard.Key upKey;
    private Keyboard.Key downKey;
    private Keyboard.Key leftKey;
    private Keyboard.Key rightKey;
    private Keyboard.Key shootKey;
    
    // PlayerMovement
    private int velocity = 300;
    private int startPosX;
    private int startPosY;    
    /// <summary>
    /// Divided by spriteScale to give the sprite's scale factor: 1.5 / 3 = 0.5 on both axes, with X
    /// negated when facing left.
    /// </summary>
    private float spriteLength = 1.5f;
    /// <summary>
    /// Written by the Walk methods and by key releases in Update; Shoot and
    /// GetPlayerDirectionVector read it when no diagonal key pair is held.
    /// </summary>
    public int lookingDirection = 2; // right = 1, up = 2, left = 3, down = 4;
    private bool isBaseSpeed = true;
    
    // Projectile stuff
    private int spriteScale = 3;
    /// <summary>
    /// Speed handed to every Projectile built in Shoot.
    /// </summary>
    private int projectileSpeed = 400;
    /// <summary>
    /// projectileDirection and posWithWiggle are fields, not locals: when no branch in Shoot sets
    /// them, the previous shot's values, or zero vectors before the first shot, are passed on.
    /// </summary>
    private Vector2f projectileDirection;


    private Vector2f posWithWiggle;
    /// <summary>
    /// Diagonal shots spawn wiggleRoom pixels away on both axes, e.g. up-left from (400, 300)
    /// spawns at (330, 230).
    /// </summary>
    private readonly int wiggleRoom = 70;
    /// <summary>
    /// offsetX1 with offsetY1 places downward shots and offsetX1 with offsetY2 upward ones;
    /// offsetX2 alone places horizontal shots. From (400, 300) a down shot spawns at (410, 390), an
    /// up shot at (410, 240).
    /// </summary>
    private readonly int offsetX1 = 10;
    private readonly int offsetY1 = 90;
    private readonly int offsetX2 = 70;
    private readonly int offsetY2 = 60;

    // Collision player sight
    private readonly int projectile_Size = 51;
    private readonly int offsetSightY = 25;
    private readonly int offsetSightX = 15;
    /// <summary>
    /// Rebuilt on every call to IsPlayerTooCloseToCollisionBox; it keeps no meaning between calls.
    /// </summary>
    private FloatRect playerSightRect;

    // Player to crate on demand
    private string sprite;

    /// <summary>
    /// Only stores bindings, start position and texture key; no SFML objects exist until
    /// Initialize, so Update cannot run before it.
    /// </summary>
    public Player (Keyboard.Key UpKey, Keyboard.Key DownKey, Keyboard.Key LeftKey, Keyboard.Key RightKey, Keyboard.Key ShootKey, int StartPosX, int StartPosY, string Sprite)
    {
        upKey = UpKey;
        downKey = DownKey;
        leftKey = LeftKey;
        rightKey = RightKey;
        shootKey = ShootKey;
        startPosX = StartPosX;
        startPosY = StartPosY;
        sprite = Sprite;
    }

    //Init the Player, called before the first Update 
    public override void Initialize()
    {
        playerTexture = new Texture(AssetManager.Instance.GetTexture(sprite));
        playerSprite = new Sprite(playerTexture);
        playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
        playerSprite.Position = new Vector2f(startPosX, startPosY);
        // The TextureRect still spans the whole texture here, so this origin is the sheet's
        // centre; Update re-centres it on the single cell every frame.
        playerSprite.Origin = new Vector2f(playerSprite.TextureRect.Width / 2f, playerSprite.TextureRect.Height / 2f);
            
        // Indexed by (int)currentAnimation, so entries follow the AnimationPlayer order, and none
        // may exceed the 8 sheet columns or the frame would fall past the last column.
        animationFrameCounts = new int[]
        {
            5, //UpIdle
            5, //RightIdle
            5, //DownIdle
            6, //Up
            8, //Right
            6, //Down
        };   

        // Cuts one cell out of an 8 x 6 sheet.
        playerSprite.TextureRect = new IntRect(0, 0, (int)playerTexture.Size.X / PLAYER_TILING_X, (int)playerTexture.Size.Y / PLAYER_TILING_Y);
    }

    /// <summary>
    /// Sheet layout: 8 columns of frames and 6 rows, one row per AnimationPlayer member.
    /// </summary>
    const int PLAYER_TILING_X = 8;
    const int PLAYER_TILING_Y = 6;

    // Update the Player every Frame, for example animation and Movement
    public override void Update(float deltaTime)
    {
        // Scaled by animationSpeed so the frame counter advances 15 per second regardless of frame
        // rate; it is never reset, so a newly chosen animation starts at whatever frame the clock
        // points to.
        animationTime += deltaTime * animationSpeed;
        // Keeps the origin at the cell centre so a negative X scale mirrors the sprite in place
        // instead of around its left edge.
        playerSprite.Origin = new Vector2f(playerSprite.TextureRect.Width / 2f, playerSprite.TextureRect.Height / 2f);

        // isBaseSpeed makes the doubling happen once when Game.boolGoFast turns on, 300 to 600,
        // rather than compounding every frame.
        if(Game.boolGoFast && isBaseSpeed)    
        {
            velocity = velocity * 2;
            isBaseSpeed = false;
        }else if(!Game.boolGoFast && !isBaseSpeed)
        {
            velocity = 300;
            isBaseSpeed = true;
        }
        
        // Built from the position before this frame's movement. With scale 0.5 and a hypothetical
        // 200 by 200 cell the scaled half size is 50, giving (X + 20, Y + 10, 20, 50) around
        // sprite position (X, Y).
        playerCollisionBox = new FloatRect(playerSprite.Position.X - ((playerSprite.TextureRect.Width * playerSprite.Scale.X) / 2) + 70, playerSprite.Position.Y - ((playerSprite.TextureRect.Height * playerSprite.Scale.Y) / 2) + 60 ,  playerSprite.TextureRect.Width * playerSprite.Scale.X / 2 - 30, playerSprite.TextureRect.Height * playerSprite.Scale.Y / 2);

        // When facing left the negative X scale flips the signs: the same cell gives (X - 20, Y +
        // 10, -20, 50), which Intersects treats as X - 40 to X - 20, the mirror of the
        // right-facing box.
        if(playerSprite.Scale.X < 0)
        {
            playerCollisionBox = new FloatRect(playerSprite.Position.X - ((playerSprite.TextureRect.Width * playerSprite.Scale.X) / 2) - 70, playerSprite.Position.Y - ((playerSprite.TextureRect.Height * playerSprite.Scale.Y) / 2) + 60 ,  playerSprite.TextureRect.Width * playerSprite.Scale.X / 2 + 30, playerSprite.TextureRect.Height * playerSprite.Scale.Y / 2);
        }

        // Keyboard input for Player Movement and Animation orientation
        if (InputManager.Instance.GetKeyPressed(downKey) )
        {
            if(Game.boolInvertDir)
            {
                WalkW(deltaTime);
            }else
            {
                WalkS(deltaTime);
            }
            HandleTerrainCollision(playerCollisionBox, Game.boolInvertDir, 0, -2);
        }
        if (InputManager.Instance.GetKeyPressed(upKey) )
        {
            if(Game.boolInvertDir)
            {
                WalkS(deltaTime);
            }else
            {
                WalkW(deltaTime);
            }
            HandleTerrainCollision(playerCollisionBox, Game.boolInvertDir, 0, 2);
        }
        if (InputManager.Instance.GetKeyPressed(leftKey))
        {
            if(Game.boolInvertDir)
            {
                WalkD(deltaTime);
            }else
            {
                WalkA(deltaTime);
            }
            HandleTerrainCollision(playerCollisionBox, Game.boolInvertDir, 2, 0);
        }
        if (InputManager.Instance.GetKeyPressed(rightKey))
        {
            if(Game.boolInvertDir)
            {
                WalkA(deltaTime);
            }else
            {
                WalkD(deltaTime);
            }
            HandleTerrainCollision(playerCollisionBox, Game.boolInvertDir, -2, 0);
        }

        // for the "normal" direction of movement......
        if(Game.boolInvertDir)
        {
            if (InputManager.Instance.GetKeyUp(leftKey))
            {
                playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.RightIdle;
                lookingDirection = 1;
            }
            if (InputManager.Instance.GetKeyUp(downKey))
            {
                playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.UpIdle;
                lookingDirection = 2;
            }
            if (InputManager.Instance.GetKeyUp(rightKey))
            {
                // The RightIdle row with a negative X scale serves as the left-facing idle pose.
                playerSprite.Scale = new Vector2f(-spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.RightIdle;
                lookingDirection = 3;
            }
            if (InputManager.Instance.GetKeyUp(upKey))
            {
                playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.DownIdle;
                lookingDirection = 4;
            }
        }else
        {
            //...And the opposite direction
            if (InputManager.Instance.GetKeyUp(rightKey))
            {
                playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.RightIdle;
                lookingDirection = 1;
            }
            if (InputManager.Instance.GetKeyUp(upKey))
            {
                playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.UpIdle;
                lookingDirection = 2;
            }
            if (InputManager.Instance.GetKeyUp(leftKey))
            {
                playerSprite.Scale = new Vector2f(-spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.RightIdle;
                lookingDirection = 3;
            }
            if (InputManager.Instance.GetKeyUp(downKey))
            {
                playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
                currentAnimation = AnimationPlayer.DownIdle;
                lookingDirection = 4;
            }
        }

        // The cast binds before % and *, so this is ((int)animationTime % frameCount) * cellWidth:
        // at animationTime 17.4 with Up (row 3, 6 frames) the column is 17 % 6 = 5, so x = 5 *
        // width and y = 3 * height.
        var x = (int)animationTime % animationFrameCounts[(int)currentAnimation] * playerSprite.TextureRect.Width; 
        var y = (int)currentAnimation * playerSprite.TextureRect.Height;

        // Width and height stay those of the cell cut in Initialize; only the offset moves.
        playerSprite.TextureRect = new IntRect(
            x, 
            y, 
            playerSprite.TextureRect.Width, 
            playerSprite.TextureRect.Height
        );                       
    }

    //Draw the Player
    public override void Draw(RenderWindow window)
    {
        // Draws with the origin, scale and frame set by the latest Update.
        window.Draw(playerSprite);
    }

  /*============================================================================*/
 /*                   Player movement and animation                            */
/*============================================================================*/
  /* The distinction between the cases "invert direction" or "normal direction" 
    serve to make movement the same on both sides. When the controls are inverted
    (the INVERT power-up, Game.boolInvertDir), the input controls of the player characters must be rotated accordingly,
    each player character individually.  
  */

    // Move down
    private void WalkS(float deltaTime)
    {
        if(playerSprite != null)
        {
            // Resetting the X scale to positive undoes any left-facing flip; the step is velocity
            // * deltaTime, e.g. 300 * 0.016 = 4.8 px.
            playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
            currentAnimation = AnimationPlayer.Down;
            lookingDirection = 4;
            playerSprite.Position = new Vector2f(playerSprite.Position.X, playerSprite.Position.Y + (velocity * deltaTime));
        }   
    }

    /// <summary>
    /// Screen Y grows downward in SFML, so walking up subtracts velocity * deltaTime.
    /// </summary>
    private void WalkW(float deltaTime)
    {
        if(playerSprite != null)
        {
            playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
            currentAnimation = AnimationPlayer.Up;
            lookingDirection = 2;
            playerSprite.Position = new Vector2f(playerSprite.Position.X, playerSprite.Position.Y + (-velocity * deltaTime));
        }   
    }

    private void WalkD(float deltaTime)
    {
        if(playerSprite != null)
        {
            playerSprite.Scale = new Vector2f(spriteLength/spriteScale, spriteLength/spriteScale);
            currentAnimation = AnimationPlayer.Right;
            lookingDirection = 1;
            playerSprite.Position = new Vector2f(playerSprite.Position.X + velocity * deltaTime, playerSprite.Position.Y);
        }
    }

    /// <summary>
    /// Walking left reuses the Right animation row, mirrored by the negative X scale around the
    /// centred origin.
    /// </summary>
    private void WalkA(float deltaTime)
    {
        if(playerSprite != null)
        {
            playerSprite.Scale = new Vector2f(-spriteLength/spriteScale, spriteLength/spriteScale);
            currentAnimation = AnimationPlayer.Right;
            lookingDirection = 3;
            playerSprite.Position = new Vector2f(playerSprite.Position.X + -velocity * deltaTime, playerSprite.Position.Y);
        }
    }

  /*============================================================================*/
 /*                   Player terrain collision and movement                    */
/*============================================================================*/
    private void HandleTerrainCollision(FloatRect collisionBox, bool invertDirection, float xOffset, float yOffset)
    {
        // Iterate the terrain collision boxes. For each one, determine if it intersects the player`s collision box
        if (TerrainCollisionBox.collisionBoxAll != null)
        {
            // Every overlapping box applies its own push, so touching two boxes at once moves the
            // player 4 px instead of 2.
            foreach(var terrainBox in TerrainCollisionBox.collisionBoxAll)
            {
                if(terrainBox.Intersects(collisionBox))
                {
                    // Offsets are passed for the uninverted key meaning; negating them under
                    // inversion keeps the push opposite the movement that actually happened.
                    float xOffset1 = invertDirection ? -xOffset : xOffset;
                    float yOffset1 = invertDirection ? -yOffset : yOffset;
                    // HandleCollisionOffset if the player`s collision box intersects with any terrain collision boxes
                    HandleCollisionOffset(xOffset1, yOffset1);
                }
            }
        }
    }

    // If previous HandleTerrainCollision returned true, move the player away the right amount and in the right direction
    private void HandleCollisionOffset(float xOffset, float yOffset)
    {
        // Moves only the sprite; the box passed to HandleTerrainCollision is not updated, so later
        // terrain boxes in the same loop are tested against the pre-push box.
        playerSprite.Position = new Vector2f(playerSprite.Position.X + xOffset, playerSprite.Position.Y + yOffset);
    }

  /*=======================================================================================*/
 /*                   Shooting a projectile from the players position                     */
/*=======================================================================================*/

    /* Shooting in any shooting direction can be described as a (-1/0/1 for x, -1/0/1 for y)
    normalized vector. To prevent that the projectiles are created if the player is moving 
    right against a wall, a offsetY for the horizontal look directions and vise versa was made.  
    
    When the controls are inverted (the INVERT power-up, Game.boolInvertDir), the lookingDirection must 
    be inverted so that the player can shoot in "true" desired direction.
    */
    public void Shoot()
    {
        // Held key pairs are checked before lookingDirection, so a diagonal wins over the facing.
        // Under inversion each pair maps to the diagonal the player actually moves: down plus
        // right walks up and left, so it fires (-1, -1).
        if(playerSprite != null)
        {
            if(Game.boolInvertDir)
            {
                //Invert directions + inverted lookDirection (up + down)
                if(InputManager.Instance.GetKeyPressed(downKey) && InputManager.Instance.GetKeyPressed(rightKey))
                {
                    projectileDirection = new Vector2f(-1, -1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X -  (wiggleRoom), playerSprite.Position.Y -  (wiggleRoom));
                }else if(InputManager.Instance.GetKeyPressed(leftKey) && InputManager.Instance.GetKeyPressed(upKey))
                {
                    projectileDirection = new Vector2f(1, 1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + wiggleRoom, playerSprite.Position.Y + wiggleRoom);
                }else if(InputManager.Instance.GetKeyPressed(leftKey) && InputManager.Instance.GetKeyPressed(downKey))
                {
                    projectileDirection = new Vector2f(1, -1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + wiggleRoom, playerSprite.Position.Y - wiggleRoom);
                }else if(InputManager.Instance.GetKeyPressed(upKey) && InputManager.Instance.GetKeyPressed(rightKey))
                {
                    projectileDirection = new Vector2f(-1, 1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X - wiggleRoom, playerSprite.Position.Y + wiggleRoom);
                    //End Diagonal Shot
                }else if(lookingDirection == 4) //lookingDirection down
                {
                    // lookingDirection already records the direction actually walked, so these
                    // straight-shot branches match the uninverted ones below.
                    projectileDirection = new Vector2f(0, 1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + offsetX1, playerSprite.Position.Y + offsetY1);
                }else if(lookingDirection == 1) //lookingDirection right
                {
                    projectileDirection = new Vector2f(1, 0);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + offsetX2, playerSprite.Position.Y);
                }else if(lookingDirection == 3) //lookingDirection left
                {
                    projectileDirection = new Vector2f(-1, 0);
                    posWithWiggle = new Vector2f(playerSprite.Position.X - offsetX2, playerSprite.Position.Y);
                }else if(lookingDirection == 2) //lookingDirection up
                {
                    projectileDirection = new Vector2f(0, -1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X +  offsetX1, playerSprite.Position.Y - offsetY2);
                }              
            }else
            {
                // Shooting logic start
                // All normal directions diagonal
                if(InputManager.Instance.GetKeyPressed(upKey) && InputManager.Instance.GetKeyPressed(leftKey))
                {
                    projectileDirection = new Vector2f(-1, -1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X -  (wiggleRoom), playerSprite.Position.Y -  (wiggleRoom));
                }else if(InputManager.Instance.GetKeyPressed(downKey) && InputManager.Instance.GetKeyPressed(rightKey))
                {
                    projectileDirection = new Vector2f(1, 1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + wiggleRoom, playerSprite.Position.Y + wiggleRoom);
                }else if(InputManager.Instance.GetKeyPressed(upKey) && InputManager.Instance.GetKeyPressed(rightKey))
                {
                    projectileDirection = new Vector2f(1, -1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + wiggleRoom, playerSprite.Position.Y - wiggleRoom);
                }else if(InputManager.Instance.GetKeyPressed(leftKey) && InputManager.Instance.GetKeyPressed(downKey))
                {
                    projectileDirection = new Vector2f(-1, 1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X - wiggleRoom, playerSprite.Position.Y + wiggleRoom);
                    //End diagonal shot
                }else if(lookingDirection == 4) //lookingDirection down
                {
                    projectileDirection = new Vector2f(0, 1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + offsetX1, playerSprite.Position.Y + offsetY1);
                }else if(lookingDirection == 1) //lookingDirection right
                {
                    projectileDirection = new Vector2f(1, 0);
                    posWithWiggle = new Vector2f(playerSprite.Position.X + offsetX2, playerSprite.Position.Y);
                }else if(lookingDirection == 3) //lookingDirection left
                {
                    projectileDirection = new Vector2f(-1, 0);
                    posWithWiggle = new Vector2f(playerSprite.Position.X - offsetX2, playerSprite.Position.Y);
                }else if(lookingDirection == 2) //lookingDirection up
                {
                    projectileDirection = new Vector2f(0, -1);
                    posWithWiggle = new Vector2f(playerSprite.Position.X +  offsetX1, playerSprite.Position.Y - offsetY2);
                }              
            }

            // The projectile gets the chosen direction, projectileSpeed and spawn point, is
            // initialized at once and joins ProjectileManager.projectiles; Player keeps no
            // reference to it.
            Projectile projectile = new Projectile(projectileDirection, projectileSpeed, posWithWiggle);
            projectile.Initialize();
            ProjectileManager.projectiles.Add(projectile);
        }
    }

    // Assigns a vector to the viewing direction for the player collision
    public Vector2f GetPlayerDirectionVector(int lookingDirection)
    {
        // The four pairs cover every vertical plus horizontal combination, so any diagonal hold
        // gives (0, 0) whether or not controls are inverted.
        if (InputManager.Instance.GetKeyPressed(upKey) && InputManager.Instance.GetKeyPressed(leftKey) ||
            InputManager.Instance.GetKeyPressed(downKey) && InputManager.Instance.GetKeyPressed(rightKey) ||
            InputManager.Instance.GetKeyPressed(upKey) && InputManager.Instance.GetKeyPressed(rightKey) ||
            InputManager.Instance.GetKeyPressed(leftKey) && InputManager.Instance.GetKeyPressed(downKey))
            {
                return new Vector2f(0, 0);
            }else
            {
                // X follows screen coordinates but Y is flipped: up (2) gives (0, 1) and down (4)
                // gives (0, -1), which is how IsPlayerTooCloseToCollisionBox reads them. Any other
                // code gives (0, 0).
                switch (lookingDirection)
                {
                    case 4:
                        return new Vector2f(0, -1); 
                    case 2:    
                        return new Vector2f(0, 1);
                    case 3:
                        return new Vector2f(-1, 0);                
                    case 1:    
                        return new Vector2f(1, 0); 
                    default:
                        return new Vector2f(0, 0); 
                }
            } 
    }

    // Get Direction if function is called
    public Vector2f GetPlayerDirection()
    {
        return GetPlayerDirectionVector(lookingDirection);
    }
     
    // Make it possible for the player to shoot the see-through box 
    public bool IsPlayerTooCloseToCollisionBox(Vector2f playerPosition, Vector2f playerDirection, float thresholdDistance)
    {
            // With no terrain list the method returns false without building a sight strip.
            if(TerrainCollisionBox.collisionBoxAll != null)
            {
                // The direction picks a strip reaching from the position to the window edge it
                // faces. Y checks come first, so a vector with both X and Y set is treated as
                // vertical.
                if(playerDirection.Y == 1)
                {
                    // Facing up: strip from the window top down to the position's Y, e.g. from
                    // (400, 300) it is (385, 0, 51, 300).
                    playerSightRect = new FloatRect(playerPosition.X - offsetSightX, 0, projectile_Size, playerPosition.Y);
                } else if(playerDirection.Y == -1)
                {
                    // Facing down: from the position's Y to Game.windowHeight.
                    playerSightRect = new FloatRect(playerPosition.X - offsetSightX, playerPosition.Y, projectile_Size, Game.windowHeight - playerPosition.Y);
                } else if(playerDirection.X == -1)
                {
                    // Facing left: from x 0 to the position's X, 51 tall, starting 25 px above it.
                    playerSightRect = new FloatRect(0, playerPosition.Y - offsetSightY, playerPosition.X, projectile_Size);
                } else if(playerDirection.X == 1)
                {
                    // Facing right: starts at the position's X and ends playerCollisionBox.Width
                    // short of the right window edge.
                    playerSightRect = new FloatRect(playerPosition.X, playerPosition.Y -offsetSightY, Game.windowWidth - (playerPosition.X + playerCollisionBox.Width), projectile_Size);

                }else if(playerDirection.X == 0 && playerDirection.Y == 0)
                {
                    // For (0, 0), as for a diagonal hold, the collision box is grown 10 px on
                    // every side; with the 200 px cell above, (X + 20, Y + 10, 20, 50) becomes (X
                    // + 10, Y, 40, 70). This uses playerSprite, not playerPosition.
                    playerSightRect = new FloatRect(playerSprite.Position.X - ((playerSprite.TextureRect.Width * playerSprite.Scale.X) / 2) + 70 - 10, playerSprite.Position.Y - ((playerSprite.TextureRect.Height * playerSprite.Scale.Y) / 2) + 60 - 10 ,  playerSprite.TextureRect.Width * playerSprite.Scale.X / 2 - 30 + 20, playerSprite.TextureRect.Height * playerSprite.Scale.Y / 2 + 20);
                    
                        if(playerSprite.Scale.X < 0)
                        {
                            // Mirrored case: (X - 20, Y + 10, -20, 50) becomes (X - 10, Y, -40,
                            // 70), spanning X - 50 to X - 10, again 10 px wider each side.
                            playerSightRect = new FloatRect(playerSprite.Position.X - ((playerSprite.TextureRect.Width * playerSprite.Scale.X) / 2) - 70 + 10, playerSprite.Position.Y - ((playerSprite.TextureRect.Height * playerSprite.Scale.Y) / 2) + 60 - 10 ,  playerSprite.TextureRect.Width * playerSprite.Scale.X / 2 + 30 - 20, playerSprite.TextureRect.Height * playerSprite.Scale.Y / 2 + 20);
                        }
                } else
                {
                    // Reached only by vectors outside the 0 and ±1 patterns, which
                    // GetPlayerDirectionVector never returns.
                    return false;
                }

                // Iterate the terrain collision boxes. For each one, determine if it intersects the player`s collision box
                foreach(var terrainBox in TerrainCollisionBox.collisionBoxAll)
                {
                    // Any intersecting box within the threshold returns true, so box order does
                    // not change the result.
                    if(playerSightRect.Intersects(terrainBox))
                    {
                    float distanceX = 0;
                    float distanceY = 0;

                        if (playerDirection.X == -1)
                        {
                            // Facing left, the Y distance stays 0. The gap is not clamped, and the
                            // square root of its square drops the sign; e.g. X 400, box right edge
                            // 300, box width 20: 400 - 300 + 20 + 22 = 142.
                            distanceX = playerPosition.X - (terrainBox.Left + terrainBox.Width) + playerCollisionBox.Width + 22;
                        }
                        else
                        {
                            // Other directions clamp both gaps at 0. With a hypothetical 200 px
                            // cell (unscaled height, half 100), position Y 300 and a box top of
                            // 500, the first vertical term is 500 + 125 - 400 = 225.
                            distanceX = Math.Max(0, terrainBox.Left - (playerPosition.X + playerCollisionBox.Width) + 22);
                            distanceY = Math.Max(0, Math.Max(terrainBox.Top + 125 - (playerPosition.Y + (playerSprite.TextureRect.Height / 2)), playerPosition.Y  - (terrainBox.Top + terrainBox.Height) - 34));
                        }
                        

                        // Euclidean length of the two gaps; the comparison is strict, so a
                        // distance equal to thresholdDistance is not too close.
                        float distance = (float)Math.Sqrt(distanceX * distanceX + distanceY * distanceY);

                        if (distance < thresholdDistance)
                        {
                            return true; // Player is too close to collision box
                        }
                    }
                }
            }
            return false; // Player is not too close to any collision box
    }
}
