/*
 * Runs one level of a side-view platform game on XNA. Load reads a tagged binary level file into
 * layered asset lists, ledge and wall point lists, a spawn point and a win rule. loadContent loads
 * the overlay textures and centers them on the viewport. Each frame, Update either moves mobs
 * against ledges, walls and triggers or drives the pause, options and save-confirm menus from the
 * first player's gamepad, and drawSelf paints the layers back to front. File coordinates are
 * treated as 1920x1080 positions and mapped into the title safe area. Load must precede addPlayer,
 * and every per-frame method reads players[0].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using Microsoft.Xna.Framework.Storage;

namespace Nightmare
{
    /// <summary>
    /// Players are kept in both mobs and players. mobs drives physics, collision and drawing for
    /// every creature. players gives indexed access, and players[0] is the one whose gamepad steers
    /// the menus and whose death shows the dead screen.
    /// </summary>
    class Level
    {
        /// <summary>
        /// Menu buttons for the pause, options and save-confirm screens. Each acts only on the
        /// frame it goes from up to down, found by comparing currState with previousState.
        /// </summary>
        private const Buttons PAUSEBUTTON = Buttons.Start;
        private const Buttons PAUSECANCELBUTTON = Buttons.B;
        private const Buttons PAUSEACTIONBUTTON = Buttons.A;

        /// <summary>
        /// Texture passed to the constructor and returned by getBackground. The level is drawn from
        /// backgroundImage instead, which Load sets through changeBackground.
        /// </summary>
        Texture2D background;

        /// <summary>
        /// Selects the list that loadAsset and the Load parser write to: 0 background, 1 action, 2
        /// foreground, 3 the parser's actionLoad list, 5 backdrop. Load leaves it at 0.
        /// </summary>
        private int currentLayer;
        private List<Asset> backdropLayerAssets;
        private List<Asset> backgroundLayerAssets;
        private List<Asset> actionLayerAssets;
        private List<Asset> foregroundLayerAssets;
        private List<Asset> animatedAssets;
        private List<Ledge> heightMap;
        private List<WallLedge> wallMap;
        private List<Mob> mobs;
        private List<Projectile> proj;
        private NightmareGame currGame;
        private Texture2D backgroundImage;
        private Texture2D stage;
        private Texture2D DeadScreen;
        private Texture2D upsideDown;
        private Vector2 backlocation;
        /// <summary>
        /// Starts at (10,10) and is replaced by the PlayerSpawn asset's mapped location during
        /// Load; addPlayer copies it into each player.
        /// </summary>
        private Vector2 playerSpawn;
        /// <summary>
        /// Read from the PlayerSpawn record's second property slot, handed to each player in
        /// addPlayer and returned by getStartGravity.
        /// </summary>
        private int startGravity;
        private GameState currentState;
        /// <summary>
        /// Gamepad snapshots for edge detection. Update copies currState into previousState at the
        /// end of every call that reaches that line, so a held button counts as one press.
        /// </summary>
        private GamePadState currState;
        private GamePadState previousState;
        private Texture2D pauseScreen;
        private Texture2D pauseArrow;
        private Texture2D overrideScreen;
        private Texture2D optionsScreen;
        private Texture2D optionsSoundFXTab;
        private Texture2D optionsMusicTab;
        private Rectangle pauseScreenLocation;
        private Rectangle pauseArrowLocation;
        private Rectangle optionsScreenLocation;
        private Rectangle optionsSoundFXTabLocation;
        private Rectangle optionsMusicTabLocation;
        private Rectangle overrideScreenLocation;
        private Rectangle optionsArrowLocation;
        private Texture2D auraGraphic;
        private Rectangle aura1Rect;
        private Rectangle aura2Rect;
        private Vector2 aura1Loc = Vector2.Zero;
        private Vector2 aura2Loc = Vector2.Zero;
        /// <summary>
        /// Alpha is driven by setAuraOpacity. triggerContain sets it to 0.8 while a point rests on
        /// a trigger with a resolvable target, and to 0 otherwise. Both aura sprites share it, so
        /// they always show or hide together.
        /// </summary>
        private Color auraOpacity = Color.White;
        private Rectangle deadScreenLocation;
        private Rectangle upsideDownRect;
        private Color deadScreenOpacity = Color.White;
        /// <summary>
        /// Percent of the dead screen fade, from 0 to 100. Update adds DEADOPACITYUPDATE each frame
        /// while the first player is dead, so with a step of 1 the screen is fully opaque after 100
        /// frames.
        /// </summary>
        private int deadOpacity = 0;
        private int DEADOPACITYUPDATE = 1;
        private bool upsideDownIndicator = false;
        private Color upsideDownOpacity = Color.White;
        /// <summary>
        /// Percent for the upside-down indicator. Update takes 0.5 off per frame while the
        /// indicator shows, so from 100 it fades out over 200 frames.
        /// </summary>
        private float upsideDownOpac = 100;
        /// <summary>
        /// Lets changeUpsideDown raise the indicator once per Level instance, because nothing sets
        /// it back to true.
        /// </summary>
        private bool upsideFirstTime = true;
        private Rectangle titleSafeArea;

        /// <summary>
        /// Accumulated scroll offsets from changeMap. drawSelf passes them to assets, and half of
        /// them to the backdrop. mobUpdate subtracts their floor from player probe points so ledge
        /// tests run in level coordinates.
        /// </summary>
        private double xChange;
        private double yChange;

        /// <summary>
        /// Index of the last ledge or wall ledge added by Load. Each starts at -1 so the first
        /// increment points at element 0.
        /// </summary>
        private int currentLedge;
        private int currentWallLedge;
        /// <summary>
        /// Counts addPlayer calls, and removePlayer does not change it. addPlayer reads it before
        /// incrementing to pick out the second player, and checkWin compares it with mobs.Count.
        /// </summary>
        private int playerCount;
        private List<Player> players;
        private WinCondition winCondition;
        /// <summary>
        /// Viewport size over 1920x1080, used to size overlays, players and probe heights. For a
        /// 1280x720 viewport both are 0.667.
        /// </summary>
        private float scaleFactorX = 0;
        private float scaleFactorY = 0;
        /// <summary>
        /// Title safe size over 1920x1080. They are set once in the constructor and used by Load to
        /// map file positions; setTitleSafe leaves them as they are.
        /// </summary>
        private float titleSafeScaleX = 0;
        private float titleSafeScaleY = 0;
        private int currLevelNumber;

        /// <summary>
        /// Set once the Start button is seen up while the pause menu runs. Until then Start cannot
        /// close the menu, so a Start press still held from before cannot close it.
        /// </summary>
        private bool startUp = false;
        /// <summary>
        /// Row under the options arrow: 0 sound, 1 music, 2 back to the pause menu.
        /// </summary>
        private int optionsChoice = 0;
        /// <summary>
        /// Volume steps from 0 to 5 in halves. They are copied from currGame in the constructor and
        /// written back to it on every change.
        /// </summary>
        private float musicX = 0;
        private float soundX = 0;
        /// <summary>
        /// Frames left before the options arrow may move again; set to 15 on each move.
        /// </summary>
        private int optionsCounter = 0;

        /// <summary>
        /// Row under the pause arrow: 0 continue, 1 options, 2 exit through the save-confirm
        /// screen.
        /// </summary>
        private int pauseChoice = 0;
        /// <summary>
        /// True when the pause arrow may move. Update sets it once pauseCounter reaches 15 and
        /// clears it on each move attempt.
        /// </summary>
        private bool pauseClear = false;
        /// <summary>
        /// True when the options arrow may move. It is cleared on each move and set again when
        /// optionsCounter runs down to 0.
        /// </summary>
        private bool optionsFree = true;
        private int pauseCounter = 0;

        GraphicsDeviceManager graphics;
        /// <summary>
        /// When true, drawSelf repaints non-trigger action assets over the mobs, plus the stage
        /// texture on level 9. Target triggers in activateTrigger toggle it.
        /// </summary>
        private bool foreGroundVisible = false;

        /// <summary>
        /// Both hold the text None until checkLadder first records a ladder.
        /// </summary>
        private String ladderY = "None";
        private String ladderX = "None";


        /// <summary>
        /// Positions depend on titleSafeIn, so it must be the area the level file was laid out
        /// against. For example, a 1728-wide safe area gives titleSafeScaleX = 0.9.
        /// </summary>
        public Level(Texture2D backgroundIn, GraphicsDeviceManager graphicsIn, int currLevelIn, NightmareGame gameIn, Rectangle titleSafeIn)
        {
            // Only builds empty lists and scale factors. Nothing can be played until Load fills
            // the level, loadContent loads the overlays and a player is added.
            currGame = gameIn;
            background = backgroundIn;
            graphics = graphicsIn;
            backdropLayerAssets = new List<Asset>();
            backgroundLayerAssets = new List<Asset>();
            actionLayerAssets = new List<Asset>();
            foregroundLayerAssets = new List<Asset>();
            animatedAssets = new List<Asset>();
            heightMap = new List<Ledge>();
            wallMap = new List<WallLedge>();
            mobs = new List<Mob>();
            proj = new List<Projectile>();
            players = new List<Player>();
            currentLayer = 0;
            backlocation = new Vector2(0, 0);

            xChange = 0;
            yChange = 0;

            currentLedge = -1;
            currentWallLedge = -1;
            playerSpawn = new Vector2(10, 10);
            winCondition = WinCondition.None;
            titleSafeScaleX = titleSafeIn.Width / 1920.0f;
            titleSafeScaleY = titleSafeIn.Height / 1080.0f;
            scaleFactorX = graphics.GraphicsDevice.Viewport.Width / 1920.0f;
            scaleFactorY = graphics.GraphicsDevice.Viewport.Height / 1080.0f;
            currLevelNumber = currLevelIn;

            currentState = GameState.Playing;
            titleSafeArea = titleSafeIn;

            // Copies the current sound and music steps from the game so the options screen opens
            // at them.
            musicX = currGame.MusicX;
            soundX = currGame.SoundX;

        }

        public Texture2D getBackground()
        {
            return background;
        }

        /// <summary>
        /// Changes only the rectangle used for clamping players and drawing the level 9 stage.
        /// titleSafeScaleX and titleSafeScaleY, and every position Load already mapped, keep their
        /// old values.
        /// </summary>
        public void setTitleSafe(Rectangle titleSafeIn)
        {
            titleSafeArea = titleSafeIn;

        }

        public void changeBackground(Texture2D textureIn)
        {
            backgroundImage = textureIn;
        }

        public void fireProjectile(Vector2 location, Vector2 velocity, PlayerIndex indexIn, SpriteEffects rotation)
        {

        }

        public int getCurrLevelNumber()
        {
            return currLevelNumber;
        }

        public void setCurrentLevelNumber(int numIn)
        {
            currLevelNumber = numIn;
        }


        /// <summary>
        /// Registers a player in both mobs and players and places it at the file's spawn with the
        /// file's start gravity and no velocity. The playerCount check runs before the increment,
        /// so it matches the second player added: that one is tinted red and moved onto the first
        /// player's current location.
        /// </summary>
        public void addPlayer(Player playerIn)
        {
            playerIn.setMap(this);
            playerIn.setStart(playerSpawn);
            playerIn.resetPosition();
            playerIn.setGravity(startGravity);
            playerIn.setVelocity(Vector2.Zero);
            mobs.Add(playerIn);
            players.Add(playerIn);

            if (playerCount == 1)
            {
                playerIn.setColor(Color.Red);
                playerIn.setLocation(players[0].getLocation());
            }
            playerCount++;
        }

        /// <summary>
        /// Scales the player's size by the viewport factors before registering it; at a factor of
        /// 0.5, a 96 by 96 player becomes 48 by 48. addPlayer itself does no scaling.
        /// </summary>
        public void addNewPlayer(Player playerIn)
        {
            playerIn.setWidth((int)(playerIn.getWidth() * scaleFactorX));
            playerIn.setHeight((int)(playerIn.getHeight() * scaleFactorY));
            addPlayer(playerIn);

        }

        /// <summary>
        /// Maps 0..1 to an alpha byte, so 0.8 gives 204. A value outside 0..1 does not fit a byte,
        /// so the method expects that range.
        /// </summary>
        public void setAuraOpacity(float opacIn)
        {
            auraOpacity.A = (byte)(255 * opacIn);
        }

        /// <summary>
        /// Shows the upside-down indicator on the first call only. Later calls do nothing, so the
        /// fade in Update plays once per level.
        /// </summary>
        public void changeUpsideDown()
        {
            if (upsideFirstTime)
            {
                upsideFirstTime = false;
                upsideDownIndicator = true;
            }
        }

        /// <summary>
        /// Same 0..1 to alpha mapping as setAuraOpacity; Update drives it from deadOpacity / 100.
        /// </summary>
        public void setDeadScreenOpacity(float opacIn)
        {
            deadScreenOpacity.A = (byte)(255 * opacIn);
        }

        /// <summary>
        /// Same 0..1 to alpha mapping; Update drives it from upsideDownOpac / 100, so 50 gives 127.
        /// </summary>
        public void setUpsideDownOpacity(float opacIn)
        {
            upsideDownOpacity.A = (byte)(255 * opacIn);
        }

        /// <summary>
        /// Indexes players directly, so an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Player findPlayer(int indexIn)
        {
            return players[indexIn];
        }

        /// <summary>
        /// Returns the addPlayer tally, which can differ from players.Count after removePlayer.
        /// </summary>
        public int getPlayerCount()
        {
            return playerCount;
        }

        /// <summary>
        /// Removes the player from both lists only if it is registered; playerCount keeps its
        /// value.
        /// </summary>
        public void removePlayer(Player playerIn)
        {
            if (players.Contains(playerIn))
            {
                mobs.Remove(playerIn);
                players.Remove(playerIn);

            }

        }

        /// <summary>
        /// Loads the overlay textures and builds their rectangles at viewport scale, each centered
        /// as x = viewport width/2 - texture width*scaleFactorX/2, and likewise for y. For a
        /// 1280-wide viewport and an 800-wide texture at 0.667, that is a 533-wide rect at x 373.
        /// It must run before drawSelf, which draws these textures. It also loads the level 9 stage
        /// texture, which Load may later set to null.
        /// </summary>
        public void loadContent(ContentManager Content, GraphicsDeviceManager graphics)
        {

            auraGraphic = Content.Load<Texture2D>("auraGraphic");

            DeadScreen = Content.Load<Texture2D>("Misc/DeadScreen");
            stage = Content.Load<Texture2D>("NightmareLevel9Platform");
            upsideDown = Content.Load<Texture2D>("Misc/UpsideDownIndicator");
            // The dead screen starts invisible and fades in from Update; the upside-down indicator
            // starts fully opaque and fades out.
            setDeadScreenOpacity(0.0f);
            setUpsideDownOpacity(1.0f);
            deadScreenLocation = new Rectangle((int)((graphics.GraphicsDevice.Viewport.Width / 2) - ((DeadScreen.Width * scaleFactorX) / 2)), (int)((graphics.GraphicsDevice.Viewport.Height / 2) - (DeadScreen.Height * scaleFactorY) / 2), (int)(DeadScreen.Width * scaleFactorX), (int)(DeadScreen.Height * scaleFactorY));

            

            // Both auras start 100 pixels left of the screen until triggerContain moves them onto
            // a trigger and its target.
            aura1Rect = new Rectangle(-100, 0, (int)(auraGraphic.Width * scaleFactorX), (int)(auraGraphic.Height * scaleFactorY));
            aura2Rect = new Rectangle(-100, 0, (int)(auraGraphic.Width * scaleFactorX), (int)(auraGraphic.Height * scaleFactorY));

            upsideDownRect = new Rectangle((int)((graphics.GraphicsDevice.Viewport.Width / 2) - ((upsideDown.Width * scaleFactorX) / 2)), (int)((graphics.GraphicsDevice.Viewport.Height / 2) - (upsideDown.Height * scaleFactorY) / 2), (int)(upsideDown.Width * scaleFactorX), (int)(upsideDown.Height * scaleFactorY));
            pauseScreen = Content.Load<Texture2D>("Misc/PauseScreen");
            pauseArrow = Content.Load<Texture2D>("Misc/PauseArrow");
            overrideScreen = Content.Load<Texture2D>("Misc/ConfirmOverride");
            optionsMusicTab = Content.Load<Texture2D>("Misc/OptionsTab");
            optionsSoundFXTab = Content.Load<Texture2D>("Misc/OptionsTab");
            optionsScreen = Content.Load<Texture2D>("Misc/OptionsMenu");
            pauseScreenLocation = new Rectangle((int)((graphics.GraphicsDevice.Viewport.Width / 2) - ((pauseScreen.Width * scaleFactorX) / 2)), (int)((graphics.GraphicsDevice.Viewport.Height / 2) - (pauseScreen.Height * scaleFactorY) / 2), (int)(pauseScreen.Width * scaleFactorX), (int)(pauseScreen.Height * scaleFactorY));
            // The arrow sits 50 scaled pixels left of the pause screen at its first row; drawSelf
            // recomputes Y for the chosen row each frame.
            pauseArrowLocation = new Rectangle((int)(pauseScreenLocation.X - (50 * scaleFactorX)), (int)((pauseScreenLocation.Y + (420 * scaleFactorY))), (int)(pauseArrow.Width * scaleFactorX), (int)(pauseArrow.Height * scaleFactorY));
            overrideScreenLocation = new Rectangle((int)((graphics.GraphicsDevice.Viewport.Width / 2) - ((overrideScreen.Width * scaleFactorX) / 2)), (int)((graphics.GraphicsDevice.Viewport.Height / 2) - (overrideScreen.Height * scaleFactorY) / 2), (int)(overrideScreen.Width * scaleFactorX), (int)(overrideScreen.Height * scaleFactorY));
            optionsScreenLocation = new Rectangle((int)((graphics.GraphicsDevice.Viewport.Width / 2) - ((optionsScreen.Width * scaleFactorX) / 2)), (int)((graphics.GraphicsDevice.Viewport.Height / 2) - (optionsScreen.Height * scaleFactorY) / 2), (int)(optionsScreen.Width * scaleFactorX), (int)(optionsScreen.Height * scaleFactorY));
            // These starting offsets are unscaled. drawSelf overwrites the tab X values and the
            // arrow Y before each draw, so only the tabs' Y, the arrow's X and the sizes come from
            // here.
            optionsMusicTabLocation = new Rectangle(optionsScreenLocation.X + 660, optionsScreenLocation.Y + 240, (int)(optionsSoundFXTab.Width * scaleFactorX), (int)(optionsSoundFXTab.Height * scaleFactorY));
            optionsSoundFXTabLocation = new Rectangle(optionsScreenLocation.X + 660, optionsScreenLocation.Y + 74, (int)(optionsSoundFXTab.Width * scaleFactorX), (int)(optionsSoundFXTab.Height * scaleFactorY));
            optionsArrowLocation = new Rectangle(optionsScreenLocation.X - 249, optionsScreenLocation.Y + 42, (int)(pauseArrow.Width * scaleFactorX), (int)(pauseArrow.Height * scaleFactorY));
       
        }

        /// <summary>
        /// Routes an asset by currentLayer: 0 background, 1 action, 2 foreground, 5 backdrop. With
        /// any other value the asset joins no layer list. Animated assets are also added to
        /// animatedAssets, whatever their layer, so animateAssets advances them.
        /// </summary>
        public void loadAsset(Asset assetIn)
        {
            if (currentLayer == 0)
            {
                backgroundLayerAssets.Add(assetIn);
            }
            else if (currentLayer == 1)
            {
                actionLayerAssets.Add(assetIn);
            }
            else if (currentLayer == 2)
            {
                foregroundLayerAssets.Add(assetIn);
            }
            else if (currentLayer == 5)
            {
                backdropLayerAssets.Add(assetIn);
            }

            if (assetIn.getAnimated())
            {
                animatedAssets.Add(assetIn);
            }
			
        }
		
		public int getStartGravity()
		{
			return startGravity;
		}

        /// <summary>
        /// Finds the ledge segment under a point. Each ledge is a polyline, and segment i runs from
        /// point i to point i+1. It matches when x lies between their X values inclusive and y is
        /// within 15 pixels of point i's Y; the right end's Y is not used. The first match in list
        /// order wins. A ledge with fewer than two points never matches, and no match gives
        /// (-1,-1). Example: points (100,500) and (200,520) with probe (150,510) match segment 0,
        /// since 510 is in 485..515.
        /// </summary>
        public Point getLedgeSection(int xIn, int yIn)
        {
            for (int ledge = 0; ledge < heightMap.Count(); ledge++)
            {
                for (int point = 0; point < heightMap[ledge].getPoints().Count() - 1; point++)
                {
                    if (xIn >= heightMap[ledge].getPoints()[point].X && xIn <= heightMap[ledge].getPoints()[point + 1].X
                        && yIn >= heightMap[ledge].getPoints()[point].Y - 15 && yIn <= heightMap[ledge].getPoints()[point].Y + 15)
                    {
                        return new Point(ledge, point);
                    }
                }
            }

            return new Point(-1, -1);
        }

        /// <summary>
        /// Returns the first wall point inside a box whose top-left is (xIn,yIn) and whose size is
        /// the first player's width and height times the viewport factors, or (-1,-1). Each point
        /// is tested on its own, not as segments, and players must hold at least one player.
        /// </summary>
        public Point getWallLedgeSection(int xIn, int yIn)
        {
            for (int ledge = 0; ledge < wallMap.Count(); ledge++)
            {
                for (int point = 0; point < wallMap[ledge].getPoints().Count(); point++)
                {
                    if (wallMap[ledge].getPoints()[point].X >= xIn
                        && wallMap[ledge].getPoints()[point].X <= xIn + players[0].getWidth()*scaleFactorX
                        && wallMap[ledge].getPoints()[point].Y >= yIn && wallMap[ledge].getPoints()[point].Y <= yIn + players[0].getHeight()*scaleFactorY )
                    {


                        return new Point(ledge, point);
                    }
                }
            }

            return new Point(-1, -1);
        }

        /// <summary>
        /// Flips the foreground overlay. activateTrigger uses it on level 9 and to turn the overlay
        /// off on triggers whose UpsideDown is not -1.
        /// </summary>
        public void changeForeGroundVisible()
        {
            foreGroundVisible = !foreGroundVisible;
        }

        /// <summary>
        /// Stops the first player before handing control to currGame.changeMap.
        /// </summary>
        public void nextMap()
        {
            players[0].setVelocity(Vector2.Zero);
            currGame.changeMap();
        }

        /// <summary>
        /// Searches the action layer in order for the first asset of type Trigger with the given
        /// id, or returns null when none matches. Duplicate ids resolve to the earliest loaded
        /// trigger.
        /// </summary>
        public Trigger findTriggerById(int idIn)
        {
            
            
            for (int j = 0; j < actionLayerAssets.Count(); j++)
            {

                if (actionLayerAssets[j].getType().Equals("Trigger"))
                {

                    Trigger trig = (Trigger)actionLayerAssets[j];


                    if (trig.getId() == idIn)
                    {

                        return trig;

                    }
                }
            }

            return null;


        }

        /// <summary>
        /// Checks whether a point sits in a trigger of the given orientation. A Door trigger stops
        /// the first player, calls nextMap and returns true. For any other action whose target id
        /// resolves, aura 1 goes on the trigger and aura 2 on its target, both show at 0.8, and the
        /// method returns false. A trigger without a resolvable target is passed over and the
        /// search goes on. When nothing matches, the auras are hidden. Only Door triggers return
        /// true.
        /// </summary>
        public bool triggerContain(Vector2 locIn, int orientationIn)
        {

            // Auras sit up and left of a trigger's location by these scaled amounts; at factor 0.5
            // that is 12 by 5 pixels.
            int targetDisplacementX = (int)(24 * scaleFactorX);
            int targetDisplacementY = (int)(10 * scaleFactorY);

            for (int asset = 0; asset < actionLayerAssets.Count(); asset++)
            {

                if (actionLayerAssets[asset].getType().Equals("Trigger"))
                {

                    Trigger trig = (Trigger)actionLayerAssets[asset];
                    if (trig.contains(locIn) && trig.getOrientation() == orientationIn)
                    {
                        if (trig.getAction() == (int)TriggerActions.Door)
                        {
                            players[0].velocity = Vector2.Zero;
                            nextMap();
                            return true;
                        }
                        else
                        {

                            aura1Rect.X = (int)trig.getLocation().X - targetDisplacementX;
                            aura1Rect.Y = (int)trig.getLocation().Y - targetDisplacementY;

                            // A target id that matches no trigger counts as no target.
                            Trigger target = trig.getTarget() != -1 ? findTriggerById(trig.getTarget()) : null;
                            if (target != null)
                            {
                                Vector2 destinationLocation = target.getLocation();
                                aura2Rect.X = (int)destinationLocation.X - targetDisplacementX;
                                aura2Rect.Y = (int)destinationLocation.Y - targetDisplacementY;
                                setAuraOpacity(.8f);
                                return false;
                            }

                        }
                    }
                }
            }

            setAuraOpacity(0);

            return false;



        }


        /// <summary>
        /// Switching state resets the pause menu. The arrow goes back to row 0, pauseClear is false
        /// so the arrow waits for pauseCounter, and startUp is false so Start must be seen released
        /// before it can close the menu.
        /// </summary>
        public void setGameState(GameState stateIn)
        {
            currentState = stateIn;
            pauseChoice = 0;
            pauseClear = false;
            startUp = false;
        }


        /// <summary>
        /// Acts on the first trigger of the given orientation that contains the point and returns a
        /// position, or (-9999,-9999) when no position applies. A Target trigger with a resolvable
        /// target animates both ends, passes its UpsideDown value to the first player's
        /// changeGravity and returns the target's location. If the target id is -1 or unknown, it
        /// returns the trigger's own destination instead. A Level trigger calls currGame.loadMap,
        /// every other action calls nextMap, and both return (-9999,-9999).
        /// </summary>
        public Vector2 activateTrigger(Vector2 locIn, int orientationIn)
        {
            for (int j = 0; j < actionLayerAssets.Count(); j++)
            {

                if (actionLayerAssets[j].getType().Equals("Trigger"))
                {

                    Trigger trig = (Trigger)actionLayerAssets[j];


                    if (trig.contains(locIn) && trig.getOrientation() == orientationIn)
                    {



                        if (trig.getAction() == (int)TriggerActions.Target)
                        {

                            if (trig.getTarget() != -1)
                            {
                                Trigger trig2 = findTriggerById(trig.getTarget());
                                if (trig2 != null)
                                {
                                    trig.animate();
                                    trig2.animate();

                                    // An UpsideDown of -1 raises the one-time upside-down
                                    // indicator and, on level 9, toggles the foreground overlay.
                                    // Any other value hides the overlay if it is showing.
                                    if (trig.UpsideDown == -1)
                                    {
                                        changeUpsideDown();
                                        if (currLevelNumber == 9)
                                        {
                                            changeForeGroundVisible();
                                        }
                                    }
                                    else
                                    {
                                        if (foreGroundVisible)
                                        {
                                            changeForeGroundVisible();

                                        }
                                    }
                                    // The gravity change happens on every use of a linked Target
                                    // trigger, while the indicator above shows only once.
                                    players[0].changeGravity(trig.UpsideDown);

                                    return trig2.getLocation();

                                }

                                return trig.getDestination();


                            }
                            return trig.getDestination();

                        }
                        else if (trig.getAction() == (int)TriggerActions.Level)
                        {
                            currGame.loadMap();
                            return new Vector2(-9999, -9999);
                        }
                        nextMap();
                        return new Vector2(-9999, -9999);

                    }
                }
            }
            return new Vector2(-9999, -9999);

        }

        /// <summary>
        /// This checks ladders of the given orientation. The last touched ladder's position is kept
        /// as text in ladderY and ladderX.
        /// </summary>
        public Boolean checkLadder(Vector2 locIn, int orientationIn)
        {

            // Only assets whose type string is Ladder are tested. A ladder of the other
            // orientation is passed over even if it contains the point, and the first match wins.
            for (int j = 0; j < actionLayerAssets.Count(); j++)
            {

                if (actionLayerAssets[j].getType().Equals("Ladder"))
                {

                    Ladder ladder = (Ladder)actionLayerAssets[j];
                    if (ladder.contains(locIn) && ladder.getOrientation() == orientationIn)
                    {



                        ladderY = ladder.location.Y.ToString();
                        ladderX = ladder.location.X.ToString();

                        return true;

                    }


                }
            }
            return false;

        }

        /// <summary>
        /// Returns the first Wall-type action asset that contains the point, whatever its
        /// orientation, or null.
        /// </summary>
        public Wall checkWall(Vector2 locIn)
        {

            for (int j = 0; j < actionLayerAssets.Count(); j++)
            {

                if (actionLayerAssets[j].getType().Equals("Wall"))
                {

                    Wall wall = (Wall)actionLayerAssets[j];
                    if (wall.contains(locIn))
                    {
     
                        return wall;
 
                    }
                }

            }

            return null;

        }


        /// <summary>
        /// Advances every mob one frame. Mobs that report death are marked or removed. The rest
        /// update, get physics, and get a proposed location testLoc that is snapped to ledges,
        /// clamped, held back by walls and triggers, and checked against the vertical kill bounds
        /// before it is applied. Horizontal motion always comes from getMoveVelocity and vertical
        /// motion from the velocity's Y. It needs backgroundImage from Load and at least one
        /// player.
        /// </summary>
        public void mobUpdate(GameTime gameTime)
        {

            Vector2 testLoc;

            for (int test = 0; test < mobs.Count(); test++)
            {
                //Let the computer update itself
                if (mobs[test].DeathCheck() && !mobs[test].getDead())
                {

                    if (mobs[test].isPlayer())
                    {
                        mobs[test].setDead(true);
                        deadOpacity = 0;
                        setDeadScreenOpacity(0.0f);
                    }
                    else
                    {
                        // The next mob shifts into this index, so the index steps back to
                        // update it this frame.
                        mobs.RemoveAt(test);
                        test--;

                    }
                }
                else
                {
                    mobs[test].Update(gameTime);

                    // Level 13 replaces physics with a fixed vertical speed of 0.1 per frame,
                    // keeping X, and further down it is spared the out-of-bounds kill.
                    if (currLevelNumber != 13)
                    {

                        if (mobs[test].getLocked() == false)
                        {
                            mobs[test].applyPhysics();
                        }
                    }
                    else
                    {
                        mobs[test].setVelocity(new Vector2(mobs[test].getVelocity().X, 0.1f));
                    }

                    //if mob is a player do this
                    Point seg;
                    // The ledge probe. Players probe at their horizontal centre, at the feet when
                    // gravity is positive and at the head otherwise, with the floored scroll
                    // offsets subtracted; the height is scaled by scaleFactorY. Other mobs probe 2
                    // pixels below their unscaled feet without scroll offsets. Mobs on a ladder
                    // skip ledges and move by their velocities.
                    if (mobs[test].getLadder() == false)
                    {
                        if (mobs[test].isPlayer())
                        {
                            // Example: a player at (300,400) with a 64-high source rect,
                            // scaleFactorY 1 and yChange 0 probes y 464 with gravity down, and y
                            // 400 with gravity up.
                            if (mobs[test].getGravity() > 0)
                            {
                                seg = getLedgeSection((int)(mobs[test].getLocation().X + (mobs[test].getSourceRect().Width / 2) - Math.Floor(xChange)),
                               (int)(mobs[test].getLocation().Y +( mobs[test].getSourceRect().Height*scaleFactorY) - (int)Math.Floor(yChange)));
                            }
                            else
                            {
                                seg = getLedgeSection((int)(mobs[test].getLocation().X + (mobs[test].getSourceRect().Width / 2) - Math.Floor(xChange)),
                               (int)(mobs[test].getLocation().Y - (int)Math.Floor(yChange)));
                            }
                        }
                        else
                        {
                           seg = getLedgeSection((int)(mobs[test].getLocation().X + (mobs[test].getSourceRect().Width / 2)),
                            (int)(mobs[test].getLocation().Y + (mobs[test].getSourceRect().Height)) + 2);
                        }
                        if (seg.X != -1)
                        {
                            // A grounded mob on a ledge is held on it. With gravity down, its top
                            // goes to ledge Y minus its scaled height minus 2, so a player's next
                            // probe, at ledge Y - 2, still falls inside the 15-pixel window. With
                            // gravity up, its top goes to the ledge Y.
                            if (mobs[test].getGround() == true)
                            {
                                if (mobs[test].getGravity() > 0)
                                {
                                    testLoc = new Vector2(mobs[test].getLocation().X + mobs[test].getMoveVelocity(),
                                            (heightMap[seg.X].getPoints()[seg.Y].Y - (int)(mobs[test].getSourceRect().Height * scaleFactorY) - 2));
                                }
                                else
                                {
                                    testLoc = new Vector2(mobs[test].getLocation().X + mobs[test].getMoveVelocity(),
                                           (heightMap[seg.X].getPoints()[seg.Y].Y));
                                }
                                    

                            }
                            else
                            {
                                // An airborne mob lands when its next step would carry its scaled
                                // feet past the ledge Y while moving with gravity. Example: top
                                // 400, height 64, velocity 10, ledge 470 gives 400+10+64 = 474 >
                                // 470, so it lands with its top at 470-64 = 406 and its velocity
                                // zeroed. Landing at or above maxFallSpeed sets HP to 0, except on
                                // level 0.
                                if (mobs[test].getGravity() > 0 && mobs[test].getVelocity().Y > 0 && mobs[test].getLocation().Y + mobs[test].getVelocity().Y + (mobs[test].getSourceRect().Height * scaleFactorY) > heightMap[seg.X].getPoints()[seg.Y].Y)
                                {
                                    mobs[test].setGround(true);
                                    if (mobs[test].velocity.Y >= mobs[test].maxFallSpeed)
                                    {
                                        if (currLevelNumber != 0)
                                        {
                                            mobs[test].setHP(0);
                                        }
                                    }
                                    testLoc = new Vector2(mobs[test].getLocation().X + mobs[test].getMoveVelocity()
                                        , heightMap[seg.X].getPoints()[seg.Y].Y - (mobs[test].getSourceRect().Height * (scaleFactorY)));
                                    mobs[test].setVelocity(new Vector2(0, 0));
                                }
                                else if (mobs[test].getGravity() < 0 && mobs[test].getVelocity().Y < 0 && mobs[test].getLocation().Y + mobs[test].getVelocity().Y < heightMap[seg.X].getPoints()[seg.Y].Y)
                                {
                                    mobs[test].setGround(true);
                                    if (mobs[test].velocity.Y <= -mobs[test].maxFallSpeed)
                                    {
                                    
                                            mobs[test].setHP(0);
                                        
                                    }
                                    testLoc = new Vector2(mobs[test].getLocation().X + mobs[test].getMoveVelocity()
                                        , heightMap[seg.X].getPoints()[seg.Y].Y );
                                    mobs[test].setVelocity(new Vector2(0, 0));
                                }
                                else
                                {
                                    testLoc = new Vector2(mobs[test].getLocation().X + mobs[test].getMoveVelocity()
                                        , mobs[test].getLocation().Y + mobs[test].getVelocity().Y);
                                }
                            }
                        }
                        else
                        {
                            // Off every ledge, the mob loses ground contact and moves freely.
                            mobs[test].setGround(false);
                            testLoc = new Vector2(mobs[test].getLocation().X + mobs[test].getMoveVelocity()
                                        , mobs[test].getLocation().Y + mobs[test].getVelocity().Y);
                        }
                    }
                    else
                    {
                        testLoc = new Vector2(mobs[test].getLocation().X + mobs[test].getMoveVelocity()
                                        , mobs[test].getLocation().Y + mobs[test].getVelocity().Y);
                    }

                    // Players are clamped horizontally to the title safe area, with the right edge
                    // using the location rect width; other mobs are not clamped.
                    if (mobs[test].isPlayer() && testLoc.X > titleSafeArea.Width + titleSafeArea.X - mobs[test].getLocationRect().Width)
                    {
                        testLoc.X = titleSafeArea.Width + titleSafeArea.X - mobs[test].getLocationRect().Width;

                    }
                    else if (mobs[test].isPlayer() && testLoc.X < titleSafeArea.X)
                    {
                        testLoc.X = titleSafeArea.X;
                    }

                    // A wall point inside the mob's box at the new position cancels only the
                    // horizontal move, so the mob can still fall or rise beside the wall.
                    Point wallPos = getWallLedgeSection((int)(testLoc.X), (int)(testLoc.Y));
                    if (wallPos.X != -1 && wallPos.Y != -1)
                    {

                        testLoc.X = mobs[test].getLocation().X;
                        
                    }


                    // The trigger probe is built from the first player's size and orientation.
                    // triggerContain has side effects: it moves or hides the auras, and on a Door
                    // it starts the next map, after which the whole move is cancelled.
                    Vector2 checkLocation = new Vector2(testLoc.X + (players[0].getWidth() / 2), testLoc.Y + (players[0].getHeight() / 2));
                    if (triggerContain(checkLocation, players[0].getOrientation()))
                    {
                        testLoc = mobs[test].getLocation();

                    }
                    //if its outside belongs to upper and lower bounds of the screen then kill it
                    if (testLoc.Y < -35 || testLoc.Y > backgroundImage.Height * scaleFactorY + 35)
                    {
                        if (currLevelNumber != 13)
                        {
                            mobs[test].setHP(0);
                        }
                    }
 

                    //set the new location to the ledge location
                    mobs[test].setLocation(testLoc);


                }

            }

        }

        /// <summary>
        /// Moves each projectile with the same ledge probe as non-player mobs, without the 2-pixel
        /// offset or height scaling. A projectile that lands is stopped and marked not moving. It
        /// then tests a point at the right edge of its graphic, half way down, against the mobs.
        /// </summary>
        public void projUpdate(GameTime gameTime)
        {

            Vector2 testLoc;

            for (int test = 0; test < proj.Count(); test++)
            {
                proj[test].Update(gameTime);
                proj[test].applyPhysics();
                Point seg = getLedgeSection((int)(proj[test].getLocation().X + (proj[test].getSourceRect().Width / 2)),
                                (int)(proj[test].getLocation().Y + (proj[test].getSourceRect().Height)));
                if (seg.X != -1)
                {
                    if (proj[test].getGround() == true)
                    {
                        testLoc = new Vector2((proj[test].getLocation().X + proj[test].getMoveVelocity()),
                                (heightMap[seg.X].getPoints()[seg.Y].Y - proj[test].getSourceRect().Height));

                    }
                    else
                    {
                        if (proj[test].getVelocity().Y > 0 && proj[test].getLocation().Y + proj[test].getVelocity().Y + proj[test].getSourceRect().Height > heightMap[seg.X].getPoints()[seg.Y].Y)
                        {
                            proj[test].setGround(true);
                            testLoc = new Vector2((proj[test].getLocation().X + proj[test].getMoveVelocity())
                                , (heightMap[seg.X].getPoints()[seg.Y].Y - proj[test].getSourceRect().Height));
                            proj[test].setVelocity(new Vector2(0, 0));
                            proj[test].setMoving(false);
                        }
                        else
                        {
                            testLoc = new Vector2((proj[test].getLocation().X + proj[test].getMoveVelocity())
                                , (proj[test].getLocation().Y + proj[test].getVelocity().Y));
                        }
                    }
                }
                else
                {
                    proj[test].setGround(false);
                    testLoc = new Vector2(proj[test].getLocation().X + proj[test].getMoveVelocity()
                                , proj[test].getLocation().Y + proj[test].getVelocity().Y);
                }

                //set the new location to the ledge location
                int collision = checkCol(new Vector2(testLoc.X + proj[test].getGraphic().Width, testLoc.Y + proj[test].getGraphic().Height / 2));

                // The projectile moves on when it hits nothing, hits a player, or rests on the
                // ground. Otherwise the mob hit loses 10 HP and the projectile is removed, with
                // the index stepped back so the next projectile is not skipped.
                if (collision == -1 || mobs[collision].isPlayer() || proj[test].getGround())
                {
                    proj[test].setLocation(testLoc);
                }
                else
                {
                    
                    mobs[collision].changeHP(-10);
                    // The next projectile shifts into this index, so the index steps back to
                    // move it this frame.
                    proj.RemoveAt(test);
                    test--;
                }
            }

        }
        /// <summary>
        /// Calls nextFrame once on each animated asset per call, so it runs at the update rate.
        /// </summary>
        public void animateAssets(GameTime gameTime)
        {
            for (int i = 0; i < animatedAssets.Count(); i++)
            {
                animatedAssets[i].nextFrame();
            }
        }

        /// <summary>
        /// Returns an index into mobs, not players, of the first mob containing the point, or -1.
        /// </summary>
        public int checkCol(Vector2 locIn)
        {

            for (int i = 0; i < mobs.Count(); i++)
            {
                if (mobs[i].contains(locIn))
                {
                    return i;

                }
            }
            return -1;
        }



        public void setForeVisible(bool foreIn)
        {
            foreGroundVisible = foreIn;
        }

        /// <summary>
        /// Gives each Trigger on the action layer its per-frame Update.
        /// </summary>
        public void checkActionObjects(GameTime gameTime)
        {
            for (int i = 0; i < actionLayerAssets.Count(); i++)
            {
                if (actionLayerAssets[i].getType() == "FootmenSpawn")
                {

                }
                else if (actionLayerAssets[i].getType() == "ArcherSpawn")
                {

                }
                else if (actionLayerAssets[i].getType() == "Trigger")
                {
                    Trigger tg = (Trigger)actionLayerAssets[i];
                    tg.Update(gameTime);

                }
            }
        }


        /// <summary>
        /// Returns true only under EnemiesDead, when mobs.Count equals playerCount, meaning no
        /// non-player mob is left, and the action layer is empty.
        /// </summary>
        public Boolean checkWin(GameTime gameTime)
        {
            if (this.winCondition == WinCondition.EndPoint)
            {

              
            }
            else if (this.winCondition == WinCondition.EnemiesDead)
            {

                if (mobs.Count() == playerCount && actionLayerAssets.Count() == 0)
                {
                    return true;

                }
                return false;

            }
            else if (this.winCondition == WinCondition.KillPoint)
            {

                
            }
            return false;
        }

        /// <summary>
        /// Runs one frame of the level. It returns true when the win rule is met or when the
        /// save-confirm screen is answered, and false otherwise. Playing advances fades, triggers,
        /// animations and mobs in that order. The menu states read the first player's gamepad
        /// instead, and mobs are not updated while they show. Any state other than Playing,
        /// OptionsScreen or ConfirmOverride runs as the pause menu.
        /// </summary>
        public Boolean Update(GameTime gameTime)
        {
            





            if (currentState == GameState.Playing)
            {
                if (players[0].getDead() == true)
                {
                    deadOpacity += DEADOPACITYUPDATE;

                    if (deadOpacity >= 100)
                    {
                        deadOpacity = 100;

                    }

                    setDeadScreenOpacity(deadOpacity / 100.0f);
                }

                if (upsideDownIndicator == true)
                {

                    upsideDownOpac -= .5f;
                    if (upsideDownOpac <= 0)
                    {
                        upsideDownIndicator = false;

                    }
                    setUpsideDownOpacity(upsideDownOpac / 100.0f);

                }

                // Triggers update before mobs, so each trigger's state for this frame is set
                // before mobUpdate probes it.
                checkActionObjects(gameTime);
                animateAssets(gameTime);
                mobUpdate(gameTime);
                if (checkWin(gameTime))
                {

                    return true;

                }



            }
            else if (currentState == GameState.ConfirmOverride)
            {
                currState = GamePad.GetState(players[0].getPlayerIndex());


                // A on the confirm screen saves through the first player's device, and B returns
                // without saving.
                if (currState.IsButtonDown(PAUSEACTIONBUTTON) && !previousState.IsButtonDown(PAUSEACTIONBUTTON))
                {
              
                    currGame.save(players[0].Device);
                    return true;
                }
                else if (currState.IsButtonDown(PAUSECANCELBUTTON) && !previousState.IsButtonDown(PAUSECANCELBUTTON))
                {
                    
                    return true;
                }


            }
            else if (currentState == GameState.OptionsScreen)
            {
                currState = GamePad.GetState(players[0].getPlayerIndex());
                // B or Start leaves the options screen straight to play, not to the pause menu. A
                // acts only on row 2, which returns to the pause menu.
                if (currState.IsButtonDown(PAUSECANCELBUTTON) && !previousState.IsButtonDown(PAUSECANCELBUTTON)
                    || currState.IsButtonDown(PAUSEBUTTON) && !previousState.IsButtonDown(PAUSEBUTTON))
                {

                    currentState = GameState.Playing;
                    
                    
                }
                if (currState.IsButtonDown(PAUSEACTIONBUTTON) && !previousState.IsButtonDown(PAUSEACTIONBUTTON) )
                {
                    
                    if (optionsChoice == 2)
                    {
                        currentState = GameState.Paused;
                    }
                }



                //left and right adjustment of music

                if (currState.ThumbSticks.Left.X > .1 || currState.DPad.Right == ButtonState.Pressed)
                {
                    switch (optionsChoice)
                    {

                        case 0: //Sound


                            if (soundX != 5)
                            {
                                soundX += .5f;
                            }
                            currGame.SoundX = soundX;
                            break;

                        case 1: //Music

                            if (musicX != 5)
                            {
                                musicX += .5f;
                            }
                            currGame.MusicX = musicX;
                            MediaPlayer.Volume = musicX / 6;
                            break;
                    }



                }
                else if (currState.ThumbSticks.Left.X < -.1 || currState.DPad.Left == ButtonState.Pressed)
                {
                    switch (optionsChoice)
                    {

                        case 0: //Sound

                            if (soundX != 0)
                            {
                                soundX -= .5f;
                            }

                            currGame.SoundX = soundX;
                            break;

                        case 1: //Music
                            if (musicX != 0)
                            {
                                musicX -= .5f;
                            }
                            currGame.MusicX = musicX;
                            MediaPlayer.Volume = musicX / 6;
                            break;
                    }


                }


                //handle choosing different options
                if ((currState.ThumbSticks.Left.Y > .1 || currState.DPad.Up == ButtonState.Pressed) && optionsFree == true)
                {
                    if (optionsChoice != 0)
                    {
                        optionsChoice--;
                    }
                    optionsFree = false;
                    optionsCounter = 15;
                    
                }
                else if ((currState.ThumbSticks.Left.Y < -.1 || currState.DPad.Down == ButtonState.Pressed) && optionsFree == true)
                {
                    if (optionsChoice != 2)
                    {
                        optionsChoice++;
                    }
                    optionsFree = false;
                    optionsCounter = 15;
                }
                            if(optionsCounter != 0)
                            {
                                optionsCounter--;
                            }
                                

                                if(optionsCounter == 0)
                                {

                                    optionsFree = true;

                                }
                



            }
            else
            {
                // Pause menu. pauseCounter counts up to 15 and then sets pauseClear, so after a
                // move that changes the row, the arrow unlocks again on the 16th frame.
                currState = GamePad.GetState(players[0].getPlayerIndex());


                //changes to the pause menu 
                if (pauseCounter == 15)
                {
                    pauseClear = true;
                    pauseCounter = 0;
                }
                else
                {
                    pauseCounter++;
                }


                if (currState.IsButtonUp(PAUSEBUTTON))
                {
                    startUp = true;
                }

                // Start or B closes the menu only after Start has been seen released since
                // setGameState.
                if (startUp)
                {
                    if (currState.IsButtonDown(PAUSEBUTTON) && !previousState.IsButtonDown(PAUSEBUTTON) ||
                        currState.IsButtonDown(PAUSECANCELBUTTON) && !previousState.IsButtonDown(PAUSECANCELBUTTON))
                    {

                        currentState = GameState.Playing;

                    }
                }


                if ((currState.ThumbSticks.Left.Y > .1 || currState.DPad.Up == ButtonState.Pressed) && pauseClear == true)
                {
                    if (pauseChoice != 0)
                    {
                        pauseChoice--;
                        pauseCounter = 0;
                    }
                    pauseClear = false;


                }
                else if ((currState.ThumbSticks.Left.Y <= -.1 || currState.DPad.Down == ButtonState.Pressed) && pauseClear == true)
                {
                    if (pauseChoice != 2)
                    {
                        pauseChoice++;
                        pauseCounter = 0;
                    }
                    pauseClear = false;
                }



                // A acts on the highlighted row: continue returns to play, options resets its
                // arrow to row 0, and exit opens the save-confirm screen.
                if (currState.IsButtonDown(PAUSEACTIONBUTTON) && !previousState.IsButtonDown(PAUSEACTIONBUTTON))
                {

                    switch (pauseChoice)
                    {

                        case 0: //Continue Playing
                            currentState = GameState.Playing;
                            break;
                        case 1: //Options
                            optionsChoice = 0;
                            currentState = GameState.OptionsScreen;
                            break;
                        case 2: //Exit
                            currentState = GameState.ConfirmOverride;

                            break;
                        default:
                            currentState = GameState.Playing;
                            break;

                    }


                }

            }






            // Stored for the next frame's edge tests; the confirm screen's early returns leave it
            // unchanged.
            previousState = currState;

            return false;
        }

        /// <summary>
        /// Maps a level-file asset code to a new asset loaded through Content. Codes 1-41 and 60
        /// are plain props. Codes 42-44 are spawn markers drawn with nullTexture. Codes 46-48,
        /// 53-54, 56-59 and 61-62 are triggers, 50-51 ladders, 52 and 55 walls, and 100-109
        /// animated props. Any other code returns null. Each call builds a fresh asset, so repeated
        /// codes give separate objects.
        /// </summary>
        public Asset translateCode(int codeIn, ContentManager Content)
        {
            if (codeIn == 1)
            {
                return new Asset(Content.Load<Texture2D>("props/woodenladder"), codeIn);
            }

            else if (codeIn == 2)
            {
                return new Asset(Content.Load<Texture2D>("props/palisade"), codeIn);
            }
            else if (codeIn == 3)
            {
                return new Asset(Content.Load<Texture2D>("props/palisadeplatform"), codeIn);
            }
            else if (codeIn == 4)
            {
                return new Asset(Content.Load<Texture2D>("props/dirtandbonesgrass"), codeIn);
            }
            else if (codeIn == 5)
            {
                return new Asset(Content.Load<Texture2D>("props/desertbranch"), codeIn);
            }
            else if (codeIn == 6)
            {
                return new Asset(Content.Load<Texture2D>("props/desertcactuslarge"), codeIn);
            }
            else if (codeIn == 7)
            {
                return new Asset(Content.Load<Texture2D>("props/desertcactusmall"), codeIn);
            }
            else if (codeIn == 8)
            {
                return new Asset(Content.Load<Texture2D>("props/desertflower"), codeIn);
            }
            else if (codeIn == 9)
            {
                return new Asset(Content.Load<Texture2D>("props/desertskull"), codeIn);
            }
            else if (codeIn == 10)
            {
                return new Asset(Content.Load<Texture2D>("props/desertskullstick"), codeIn);
            }
            else if (codeIn == 11)
            {
                return new Asset(Content.Load<Texture2D>("props/desertstonelarge"), codeIn);
            }
            else if (codeIn == 12)
            {
                return new Asset(Content.Load<Texture2D>("props/desertstonesmall"), codeIn);
            }
            else if (codeIn == 13)
            {
                return new Asset(Content.Load<Texture2D>("props/desertstonetriosmall"), codeIn);
            }
            else if (codeIn == 14)
            {
                return new Asset(Content.Load<Texture2D>("props/dirtandbones"), codeIn);
            }
            else if (codeIn == 15)
            {
                return new Asset(Content.Load<Texture2D>("props/dirtbonestallgrass"), codeIn);
            }
            else if (codeIn == 16)
            {
                return new Asset(Content.Load<Texture2D>("props/grassystoneslarge"), codeIn);
            }
            else if (codeIn == 17)
            {
                return new Asset(Content.Load<Texture2D>("props/grassystonesmall"), codeIn);
            }
            else if (codeIn == 18)
            {
                return new Asset(Content.Load<Texture2D>("props/grassystonetrio"), codeIn);
            }
            else if (codeIn == 19)
            {
                return new Asset(Content.Load<Texture2D>("props/rockandbones"), codeIn);
            }
            else if (codeIn == 20)
            {
                return new Asset(Content.Load<Texture2D>("props/tallgreengrass"), codeIn);
            }
            else if (codeIn == 21)
            {
                return new Asset(Content.Load<Texture2D>("props/desertflatland"), codeIn);
            }
            else if (codeIn == 22)
            {
                return new Asset(Content.Load<Texture2D>("props/desertland"), codeIn);
            }
            else if (codeIn == 23)
            {
                return new Asset(Content.Load<Texture2D>("props/desertpalm"), codeIn);
            }

            else if (codeIn == 24)
            {
                return new Asset(Content.Load<Texture2D>("props/grassybamboo"), codeIn);
            }
            else if (codeIn == 25)
            {
                return new Asset(Content.Load<Texture2D>("props/grassybambooshoot"), codeIn);
            }
            else if (codeIn == 26)
            {
                return new Asset(Content.Load<Texture2D>("props/grassybush"), codeIn);
            }
            else if (codeIn == 27)
            {
                return new Asset(Content.Load<Texture2D>("props/grassybushtrio"), codeIn);
            }

            else if (codeIn == 28)
            {
                return new Asset(Content.Load<Texture2D>("props/grassydaffodil"), codeIn);
            }
            else if (codeIn == 29)
            {
                return new Asset(Content.Load<Texture2D>("props/grassydaffodiltrio"), codeIn);
            }
            else if (codeIn == 30)
            {
                return new Asset(Content.Load<Texture2D>("props/grassypine"), codeIn);
            }
            else if (codeIn == 31)
            {
                return new Asset(Content.Load<Texture2D>("props/grassypinetrio"), codeIn);
            }


            else if (codeIn == 32)
            {
                return new Asset(Content.Load<Texture2D>("props/snowedge"), codeIn);
            }
            else if (codeIn == 33)
            {
                return new Asset(Content.Load<Texture2D>("props/snowflat"), codeIn);
            }
            else if (codeIn == 34)
            {
                return new Asset(Content.Load<Texture2D>("props/snowflatoverlay"), codeIn);

            }
            else if (codeIn == 35)
            {
                return new Asset(Content.Load<Texture2D>("props/snowpine"), codeIn);

            }
            else if (codeIn == 36)
            {
                return new Asset(Content.Load<Texture2D>("props/snowpinelarge"), codeIn);
            }
            else if (codeIn == 37)
            {
                return new Asset(Content.Load<Texture2D>("props/snowpinetrio"), codeIn);

            }
            else if (codeIn == 38)
            {
                return new Asset(Content.Load<Texture2D>("props/snowstoneslarge"), codeIn);

            }
            else if (codeIn == 39)
            {
                return new Asset(Content.Load<Texture2D>("props/snowstonetrio"), codeIn);

            }
            else if (codeIn == 40)
            {
                return new Asset(Content.Load<Texture2D>("props/wheatstack"), codeIn);

            }
            else if (codeIn == 41)
            {
                return new Asset(Content.Load<Texture2D>("props/snowedgeoverlay"), codeIn);
            }

            else if (codeIn == 42) //player spawn
            {
                return new PlayerSpawn(Content.Load<Texture2D>("nullTexture"), -1000, -1000, 1, 1, codeIn);
            }
            else if (codeIn == 43) //footmenSpawn
            {
                return new FootmenSpawn(Content.Load<Texture2D>("nullTexture"), -1000, -1000, 1, 1, codeIn);
            }
            else if (codeIn == 44) //Archerspawn
            {
                return new ArcherSpawn(Content.Load<Texture2D>("nullTexture"), -1000, -1000, 1, 1, codeIn);
            }
            else if (codeIn == 46)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/ARedDoor"), -1000, -1000, 27, 50, codeIn, 0, 4); // door
            }
            else if (codeIn == 47)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/ARedDoorDown"), -1000, -1000, 27, 50, codeIn, 1, 4); // door
            }
            else if (codeIn == 48)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/ExitDoor"), -1000, -1000, 26, 58, codeIn, 0, 5); // door
            }
            else if (codeIn == 50)
            {
                return new Ladder(Content.Load<Texture2D>("Ladders/LadderDown"), -1000, -1000, 30, 232, codeIn, 1); //ladder
            }
            else if (codeIn == 51)
            {
                return new Ladder(Content.Load<Texture2D>("Ladders/LadderUp"), -1000, -1000, 30, 232, codeIn, 0); //ladder
            }


            else if (codeIn == 52)
            {
                return new Wall(Content.Load<Texture2D>("SmallWall"), -1000, -1000, 34, 134, codeIn);
            }
          
            else if (codeIn == 53)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/ABlueDoor"),-1000, -1000, 27, 50, codeIn, 0,4); // door
            }
            else if (codeIn == 54)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/ABlueDoorDown"), -1000, -1000, 27, 50, codeIn, 1, 4); // door
            }


            else if (codeIn == 55)
            {
                return new Wall(Content.Load<Texture2D>("BigWall"), -1000, -1000, 33, 101, codeIn);
            }
            else if (codeIn == 56)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/BBlueDoorDown"), -1000, -1000, 28, 47, codeIn, 1, 4);
            }
            else if (codeIn == 57)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/BBlueDoor"), -1000, -1000, 28, 47, codeIn, 0, 4);
            }
            else if (codeIn == 58)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/BRedDoorDown"), -1000, -1000, 28, 47, codeIn, 1, 4);
            }
            else if (codeIn == 59)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/BRedDoor"), -1000, -1000, 28, 47, codeIn, 0, 4);
            }

            //FLOWER FOR HEAVEN
            else if (codeIn == 60)
            {
                return new Asset(Content.Load<Texture2D>("beforeyouwakeflower"), codeIn);
            }
            else if (codeIn == 61)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/ExitDoor"), -1000, -1000, 26, 61, codeIn, 0, 6); // door
            }
            else if (codeIn == 62)
            {
                return new Trigger(Content.Load<Texture2D>("Doors/BRedDoor"), -1000, -1000, 27, 48, codeIn, 0, 7); // door
            }


            else if (codeIn == 100) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/desertskullsprite"), 115, 154, true, 3, 10, codeIn);
            }

            else if (codeIn == 101) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareN"), 115, 154, true, 5, 50, codeIn);
            }

            else if (codeIn == 102) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareI"), 115, 154, true, 5, 15, codeIn);
            }

            else if (codeIn == 103) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareG"), 115, 154, true, 6, 40, codeIn);
            }
            else if (codeIn == 104) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareH"), 115, 154, true, 6, 70, codeIn);
            }

            else if (codeIn == 105) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareT"), 115, 154, true, 6, 15, codeIn);
            }
            else if (codeIn == 106) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareM"), 115, 154, true, 1, 100, codeIn);
            }
            else if (codeIn == 107) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareA"), 115, 154, true, 1, 150, codeIn);
            }
            else if (codeIn == 108) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareR"), 115, 154, true, 1, 200, codeIn);
            }
            else if (codeIn == 109) //testAnimation
            {
                return new Asset(Content.Load<Texture2D>("animatedprops/nightmareE"), 115, 154, true, 1, 300, codeIn);
            }

           


            return null;
        }
        /// <summary>
        /// Reads level{n}.beans from the title location, so level 3 reads level3.beans, and builds
        /// the level in two passes. First, a tagged stream is collected into per-layer lists. Then
        /// each layer's assets are created with translateCode and filed with loadAsset. The header
        /// is three ints: background id, one ignored int, and win condition code. Each record is a
        /// tag int followed by its data. A layer tag switches currentLayer, so later records go to
        /// that layer.
        /// </summary>
        public void Load(string fileName, ContentManager Content)
        {
            List<int> backdropTypes = new List<int>();
            List<int> backgroundTypes = new List<int>();
            List<int> actionTypes = new List<int>();
            List<int> foregroundTypes = new List<int>();
            // Per-layer parallel lists. The i-th type pairs with the i-th scale and rotation and
            // with locations 2i (x) and 2i+1 (y), so the file must give each asset one record of
            // each kind in the same order.
            List<int> foregroundLocation = new List<int>();
            List<int> actionLocation = new List<int>();
            List<int> actionLoad = new List<int>();

            List<int> backdropLocation = new List<int>(); 
            List<int> backgroundLocation = new List<int>();
            List<double> actionScale = new List<double>();
          
            List<double> foregroundScale = new List<double>();
            List<double> backgroundScale = new List<double>();
            List<double> backdropScale = new List<double>();

            List<double> actionRotation = new List<double>();

            List<double> foregroundRotation = new List<double>();
            List<double> backgroundRotation = new List<double>();
            List<double> backdropRotation = new List<double>();

            // Action property queues, one per property slot. Records are consumed from the front,
            // in action-asset order, by the spawn, trigger, ladder and player-spawn branches
            // below.
            List<int> actionPropertyAssetOne = new List<int>();
            List<int> actionPropertyAssetTwo = new List<int>();
            List<int> actionPropertyAssetThree = new List<int>();
            List<int> actionPropertyAssetFour = new List<int>();
            List<int> actionPropertyAssetFive = new List<int>();
            List<int> actionPropertyAssetSix = new List<int>();
            int fileType;
            bool notEndFile = true;

            string finalFile = Path.Combine(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation, "level" + currLevelNumber + ".beans");
            BinaryReader reader = new BinaryReader(File.Open(finalFile, FileMode.Open, FileAccess.Read));
            fileType = reader.ReadInt32();

            // A background id with no case loads nothing and leaves backgroundImage unset. Three
            // of the cases also clear the level 9 stage texture.
            switch (fileType)
            {
                case (int)GamePlayBackgrounds.greenhills:
                    changeBackground(Content.Load<Texture2D>("backgrounds/greenhills"));
                    break;
                case (int)GamePlayBackgrounds.deserthills:
                    changeBackground(Content.Load<Texture2D>("backgrounds/deserthills"));
                    break;
                case (int)GamePlayBackgrounds.snowmountains:
                    changeBackground(Content.Load<Texture2D>("backgrounds/snowmountains"));
                    break;
                case (int)GamePlayBackgrounds.NightmareLevel1:
                    changeBackground(Content.Load<Texture2D>("backgrounds/NightmareLevel1Background"));
                    break;
                case (int)GamePlayBackgrounds.NightmareLevel2:
                    changeBackground(Content.Load<Texture2D>("backgrounds/NightmareLevel0"));
                    break;
                case (int)GamePlayBackgrounds.NightmareLevel3:
                    changeBackground(Content.Load<Texture2D>("backgrounds/NightmareLevel2Background"));
                    break;
                case (int)GamePlayBackgrounds.NightmareLevel4:
                    changeBackground(Content.Load<Texture2D>("backgrounds/NightmareLevel3Background"));
                    stage = null;
                    break;
                case (int)GamePlayBackgrounds.Nightmare_Credits:
                    changeBackground(Content.Load<Texture2D>("backgrounds/NightmareCredits"));
                    stage = null;
                    break;
                case (int)GamePlayBackgrounds.BeforeYouWakeFlower1:
                    changeBackground(Content.Load<Texture2D>("backgrounds/NightmareBeforeYouWake1"));
                    stage = null;
                    break;
                case (int)GamePlayBackgrounds.IsolatedRoad:
                    changeBackground(Content.Load<Texture2D>("backgrounds/IsolateRoadToDream"));
                    break;
                case (int)GamePlayBackgrounds.WeAreSleeping:
                    changeBackground(Content.Load<Texture2D>("backgrounds/WeAreSleeping"));
                    break;
                case (int)GamePlayBackgrounds.SweetDreams:
                    changeBackground(Content.Load<Texture2D>("backgrounds/SweetDreamsMadeOf"));
                    break;
                case (int)GamePlayBackgrounds.Reflection:
                    changeBackground(Content.Load<Texture2D>("backgrounds/Reflection"));
                    break;
                case (int)GamePlayBackgrounds.DissectSweetDreams:
                    changeBackground(Content.Load<Texture2D>("backgrounds/DissectSweetDream"));
                    break;
                case (int)GamePlayBackgrounds.WhatsBehind:
                    changeBackground(Content.Load<Texture2D>("backgrounds/WhatsBehind"));
                    break;
                case (int)GamePlayBackgrounds.RedMaze:
                    changeBackground(Content.Load<Texture2D>("backgrounds/RedMaze"));
                    break;
                case (int)GamePlayBackgrounds.IsItPeace:
                    changeBackground(Content.Load<Texture2D>("backgrounds/IsItPeace"));
                    break;
                case (int)GamePlayBackgrounds.BranchOfDream:
                    changeBackground(Content.Load<Texture2D>("backgrounds/BranchOfDream"));
                    break;
                case (int)GamePlayBackgrounds.HalfSleep:
                    changeBackground(Content.Load<Texture2D>("backgrounds/HalfSleep"));
                    break;
                case (int)GamePlayBackgrounds.RealityIsBlurry:
                    changeBackground(Content.Load<Texture2D>("backgrounds/RealityIsBlurry"));
                    break;
               
                
            }



            // The second header int is read only to step past it.
            fileType = reader.ReadInt32();

           
            //end win Condition
            fileType = reader.ReadInt32();

            // Win codes other than these three leave the rule at None.
            switch (fileType)
            {
                case 999991:
                    winCondition = WinCondition.EndPoint;
                    break;
                case 999992:
                    winCondition = WinCondition.EnemiesDead;
                    break;
                case 999993:
                    winCondition = WinCondition.KillPoint;
                    break;
            }


            while (notEndFile)
            {
                // A tag matching none of the branches below is read with no payload consumed, so
                // the next int is taken as a tag.
                fileType = reader.ReadInt32();
                

                if (fileType == (int)FileCode.Type)
                {

                    int filePasser = reader.ReadInt32();

                    if (currentLayer == 0)
                    {

                        backgroundTypes.Add(filePasser);
                    }
                    else if (currentLayer == 1)
                    {
                        actionTypes.Add(filePasser);
                    }
                    else if (currentLayer == 2)
                    {
                        foregroundTypes.Add(filePasser);
                    }
                    else if (currentLayer == 5)
                    {
                        backdropTypes.Add(filePasser);
                    }
                }
                else if (fileType == (int)FileCode.Location)
                {
                    // A Location payload is x, an ignored int, then y.
                    int filePasserOne = reader.ReadInt32();
                    reader.ReadInt32();
                    int filePasserTwo = reader.ReadInt32();
                    if (currentLayer == 0)
                    {

                        backgroundLocation.Add(filePasserOne);
                        backgroundLocation.Add(filePasserTwo);
                    }
                    else if (currentLayer == 1)
                    {
                        actionLocation.Add(filePasserOne);
                        actionLocation.Add(filePasserTwo);
                    }
                    else if (currentLayer == 2)
                    {
                        foregroundLocation.Add(filePasserOne);
                        foregroundLocation.Add(filePasserTwo);
                    }
                    else if (currentLayer == 3)
                    {
                        actionLoad.Add(filePasserOne);
                        actionLoad.Add(filePasserTwo);
                    }
                    else if (currentLayer == 5)
                    {
                        backdropLocation.Add(filePasserOne);
                        backdropLocation.Add(filePasserTwo);
                    }
                }
                else if (fileType == (int)FileCode.Scale)
                {

                   
                        double filePasser = reader.ReadDouble();
                        if (currentLayer == 0)
                        {
                            backgroundScale.Add(filePasser);
                        }
                        else if (currentLayer == 1)
                        {
                            actionScale.Add(filePasser);
                        }
                        else if (currentLayer == 2)
                        {
                            foregroundScale.Add(filePasser);
                        }
                        else if (currentLayer == 5)
                        {
                            backdropScale.Add(filePasser);
                        }
                    
                }
                else if (fileType == (int)FileCode.Rotation)
                {

                    double filePasser = reader.ReadDouble();
                    if (currentLayer == 0)
                    {
                        backgroundRotation.Add(filePasser);
                    }
                    else if (currentLayer == 1)
                    {
                        actionRotation.Add(filePasser);
                    }
                    else if (currentLayer == 2)
                    {
                        foregroundRotation.Add(filePasser);
                    }
                    else if (currentLayer == 5)
                    {
                        backdropRotation.Add(filePasser);
                    }

                }
                else if (fileType == (int)FileCode.ActionProperties)
                {
                    // An ActionProperties record is seven ints, each after the first preceded by
                    // an ignored separator. They go into One, Two, Three, Four, Four, Six and Five
                    // in that order; the two values in Four pair up as a destination x and y.
                    actionPropertyAssetOne.Add(reader.ReadInt32());

                    reader.ReadInt32();
                    actionPropertyAssetTwo.Add(reader.ReadInt32());

                    reader.ReadInt32();
                    actionPropertyAssetThree.Add(reader.ReadInt32());

                    reader.ReadInt32();
                    actionPropertyAssetFour.Add(reader.ReadInt32());

                    reader.ReadInt32();
                    actionPropertyAssetFour.Add(reader.ReadInt32());

                    reader.ReadInt32();
                    actionPropertyAssetSix.Add(reader.ReadInt32());

                    reader.ReadInt32();
                    actionPropertyAssetFive.Add(reader.ReadInt32());
                    
                }
                else if (fileType == (int)FileCode.Backgrounds)
                {
                    currentLayer = 0;
                }
                else if (fileType == (int)FileCode.Actions)
                {
                    currentLayer = 1;
                }
                else if (fileType == (int)FileCode.Foregrounds)
                {
                    currentLayer = 2;
                }
                else if (fileType == 1234567893)
                {
                    currentLayer = 3;
                }
                else if (fileType == (int)FileCode.Backdrops)
                {
                    currentLayer = 5;
                }

                else if (fileType == (int)FileCode.HeightMap)
                {
                    // A HeightMap record starts a new ledge and reads x,y pairs until
                    // EndHeightPoints, mapping each into the safe area as x*titleSafeScaleX + safe
                    // X. With scale 0.9 and a safe X of 96, a file x of 960 lands at 960.
                    heightMap.Add(new Ledge());
                    currentLedge++;

                    fileType = reader.ReadInt32();
                    //while we haven't hit the end of the height map point specification
                    while (fileType != (int)FileCode.EndHeightPoints)
                    {
                        heightMap[currentLedge].setPoint((int)(fileType * titleSafeScaleX + titleSafeArea.X), (int)(reader.ReadInt32() * titleSafeScaleY + titleSafeArea.Y));
                        fileType = reader.ReadInt32();
                    }

                }

                else if (fileType == (int)FileCode.WallMap)
                {
                    // Wall maps use the same pair format and mapping, ending at WallMapEnd.
                    wallMap.Add(new WallLedge());
                    currentWallLedge++;

                    fileType = reader.ReadInt32();
                    //while we haven't hit the end of the wall map point specification
                    while (fileType != (int)FileCode.WallMapEnd)
                    {
                        wallMap[currentWallLedge].setPoint((int)(fileType * titleSafeScaleX + titleSafeArea.X), (int)(reader.ReadInt32() * titleSafeScaleY + titleSafeArea.Y));
                        fileType = reader.ReadInt32();
                    }

                }


                else if (fileType == (int)FileCode.EndFile)
                {

                    notEndFile = false;

                }
            }

            //Close the file
            reader.Close();

            //set Asset Types
            currentLayer = 0;
            // Background and backdrop assets keep raw file positions and scale, with no safe-area
            // mapping, and scroll with the camera in drawSelf.
            for (int bType = 0; bType < backgroundTypes.Count(); bType++)
            {

                Asset tempReg = translateCode(backgroundTypes[bType], Content);
                tempReg.setLocation(new Vector2(backgroundLocation[(bType * 2)], backgroundLocation[(bType * 2) + 1]));
                tempReg.loadScale((float)backgroundScale[bType]);
                tempReg.loadRotation((float)backgroundRotation[bType]);
              
                loadAsset(tempReg);


            }

            //set the actions aspects

            currentLayer = 1;
            for (int bType = 0; bType < actionTypes.Count(); bType++)
            {

                // Action assets are mapped into the safe area. Their scale is multiplied by
                // titleSafeScaleX/titleSafeScaleY, which is 1 when the safe area keeps 16:9, and
                // width and height are scaled separately.
                Asset tempReg = translateCode(actionTypes[bType], Content);
                tempReg.setLocation(new Vector2(actionLocation[(bType * 2)] * titleSafeScaleX + titleSafeArea.X, actionLocation[(bType * 2) + 1] * titleSafeScaleY + titleSafeArea.Y));
                tempReg.loadScale((float)actionScale[bType] * (titleSafeScaleX/titleSafeScaleY));
                tempReg.setWidth((int)(tempReg.getWidth() * titleSafeScaleX));
                tempReg.setHeight((int)(tempReg.getHeight() * titleSafeScaleY));
                tempReg.loadRotation((float)actionRotation[bType]);

                // Only these five types consume a property record. Walls and plain assets take
                // none, so the queues stay aligned only if the file holds properties for exactly
                // these assets, in order. Each branch removes one entry from One, Two, Three, Six
                // and Five, and two from Four.
                if (tempReg.getType() == "FootmenSpawn")
                {

                    FootmenSpawn fSpawn = (FootmenSpawn)tempReg;

                    fSpawn.setCapacity(actionPropertyAssetOne[0]);
                    actionPropertyAssetOne.RemoveAt(0);

                    fSpawn.setRange(actionPropertyAssetTwo[0]);
                    actionPropertyAssetTwo.RemoveAt(0);

                    fSpawn.setSpawnFrequency(actionPropertyAssetThree[0]);
                    actionPropertyAssetThree.RemoveAt(0);

                    if (actionPropertyAssetSix[0] != 0)
                    {
                        fSpawn.setPlayerHunter(true);
                    }
                    else
                    {
                        fSpawn.setPlayerHunter(false);
                    }
                    actionPropertyAssetSix.RemoveAt(0);

                    // Footmen destinations are scaled by the safe-area factors but not offset by
                    // the safe-area origin.
                    fSpawn.setDestination(new Vector2(actionPropertyAssetFour[0] * titleSafeScaleX, actionPropertyAssetFour[1] * titleSafeScaleY));
                    actionPropertyAssetFour.RemoveAt(0);
                    actionPropertyAssetFour.RemoveAt(0);

                    // Action codes with no case fall back to Actions.None.
                    switch (actionPropertyAssetFive[0])
                    {

                        case (int)Actions.Attack:
                            fSpawn.setAction(Actions.Attack);
                            break;
                        case (int)Actions.Die:
                            fSpawn.setAction(Actions.Die);
                            break;
                        case (int)Actions.Stop:
                            fSpawn.setAction(Actions.Stop);
                            break;
                        case (int)Actions.None:
                            fSpawn.setAction(Actions.None);
                            break;

                        default:
                            fSpawn.setAction(Actions.None);
                            break;

                    }

                    actionPropertyAssetFive.RemoveAt(0);

                    loadAsset(fSpawn);
                }
                else if (tempReg.getType() == "ArcherSpawn")
                {

                    ArcherSpawn aSpawn = (ArcherSpawn)tempReg;

                    aSpawn.setCapacity(actionPropertyAssetOne[0]);
                    actionPropertyAssetOne.RemoveAt(0);

                    aSpawn.setRange(actionPropertyAssetTwo[0]);
                    actionPropertyAssetTwo.RemoveAt(0);

                    aSpawn.setSpawnFrequency(actionPropertyAssetThree[0]);
                    actionPropertyAssetThree.RemoveAt(0);

                    if (actionPropertyAssetSix[0] != 0)
                    {
                        aSpawn.setPlayerHunter(true);
                    }
                    else
                    {
                        aSpawn.setPlayerHunter(false);
                    }
                    actionPropertyAssetSix.RemoveAt(0);

                    aSpawn.setDestination(new Vector2(actionPropertyAssetFour[0], actionPropertyAssetFour[1]));
                    actionPropertyAssetFour.RemoveAt(0);
                    actionPropertyAssetFour.RemoveAt(0);

                    switch (actionPropertyAssetFive[0])
                    {

                        case (int)Actions.Attack:
                            aSpawn.setAction(Actions.Attack);
                            break;
                        case (int)Actions.Die:
                            aSpawn.setAction(Actions.Die);
                            break;
                        case (int)Actions.Stop:
                            aSpawn.setAction(Actions.Stop);
                            break;
                        case (int)Actions.None:
                            aSpawn.setAction(Actions.None);
                            break;

                        default:
                            aSpawn.setAction(Actions.None);
                            break;

                    }

                    actionPropertyAssetFive.RemoveAt(0);

                    loadAsset(aSpawn);

                }
                else if (tempReg.getType() == "Trigger")
                {
                    Trigger trig = (Trigger)tempReg;
                    trig.setRange(actionPropertyAssetOne[0]);
                    actionPropertyAssetOne.RemoveAt(0);

                    trig.setId(actionPropertyAssetTwo[0]);
                    actionPropertyAssetTwo.RemoveAt(0);

                    trig.setTarget(actionPropertyAssetThree[0]);
                    actionPropertyAssetThree.RemoveAt(0);

                    // The sixth slot becomes UpsideDown, which activateTrigger passes to the
                    // player's gravity; the fifth slot is discarded for triggers.
                    trig.UpsideDown = actionPropertyAssetSix[0];
                    actionPropertyAssetSix.RemoveAt(0);

                    trig.setDestination(new Vector2(actionPropertyAssetFour[0], actionPropertyAssetFour[1]));
                    actionPropertyAssetFour.RemoveAt(0);
                    actionPropertyAssetFour.RemoveAt(0);

                    actionPropertyAssetFive.RemoveAt(0);

                    loadAsset(trig);


                }
                else if (tempReg.getType() == "Ladder")
                {
                    Ladder lad = (Ladder)tempReg;
                    lad.setRange(0);
                    actionPropertyAssetOne.RemoveAt(0);

                    lad.setRange(actionPropertyAssetTwo[0]);
                    actionPropertyAssetTwo.RemoveAt(0);

                    lad.setSpawnFrequency(actionPropertyAssetThree[0]);
                    actionPropertyAssetThree.RemoveAt(0);

                    if (actionPropertyAssetSix[0] != 0)
                    {
                        lad.setPlayerHunter(true);
                    }
                    else
                    {
                        lad.setPlayerHunter(false);
                    }
                    actionPropertyAssetSix.RemoveAt(0);

                    lad.setDestination(new Vector2(actionPropertyAssetFour[0], actionPropertyAssetFour[1]));
                    actionPropertyAssetFour.RemoveAt(0);
                    actionPropertyAssetFour.RemoveAt(0);

                    lad.setAction(0);
                    actionPropertyAssetFive.RemoveAt(0);

                    loadAsset(lad);


                }
                else if (tempReg.getType() == "PlayerSpawn")
                {

                    // The player spawn is not added to any layer. Its mapped location, and the
                    // second slot as start gravity, are kept for addPlayer.
                    playerSpawn = tempReg.getLocation();

                    actionPropertyAssetOne.RemoveAt(0);

                    startGravity = actionPropertyAssetTwo[0];
                    actionPropertyAssetTwo.RemoveAt(0);

                    actionPropertyAssetThree.RemoveAt(0);

                    actionPropertyAssetSix.RemoveAt(0);

                    actionPropertyAssetFour.RemoveAt(0);
                    actionPropertyAssetFour.RemoveAt(0);

                    actionPropertyAssetFive.RemoveAt(0);

                }
                else
                {
                    loadAsset(tempReg);

                }
                

            }



            //set the foreground aspects
            currentLayer = 2;
            for (int bType = 0; bType < foregroundTypes.Count(); bType++)
            {

                // Foreground size is scaled to the safe area before placement, while its file
                // scale is applied unchanged.
                Asset tempReg = translateCode(foregroundTypes[bType], Content);
                tempReg.setWidth((int)(tempReg.getWidth() * titleSafeScaleX));
                tempReg.setHeight((int)(tempReg.getHeight() * titleSafeScaleY));
                tempReg.setLocation(new Vector2(foregroundLocation[(bType * 2)] * titleSafeScaleX + titleSafeArea.X, foregroundLocation[(bType * 2) + 1] * titleSafeScaleY + titleSafeArea.Y));
                tempReg.loadScale((float)foregroundScale[bType]);
               
                tempReg.loadRotation((float)foregroundRotation[bType]);
                
                loadAsset(tempReg);

            }


            //this is the background layer
            currentLayer = 5;
            for (int bType = 0; bType < backdropTypes.Count(); bType++)
            {

                Asset tempReg = translateCode(backdropTypes[bType], Content);
                tempReg.setLocation(new Vector2(backdropLocation[(bType * 2)], backdropLocation[(bType * 2) + 1]));
                tempReg.loadScale((float)backdropScale[bType]);
               
                tempReg.loadRotation((float)backdropRotation[bType]);

                loadAsset(tempReg);


            }


            // Reset so any later loadAsset call files into the background layer.
            currentLayer = 0;
        }

        public void restartGame()
        {
            currGame.restart();
        }
        /// <summary>
        /// Adds changeIn to the vertical offset when Y is true, and to the horizontal one
        /// otherwise; the offsets are never reset here.
        /// </summary>
        public void changeMap(Boolean Y, double changeIn)
        {
            if (Y)
            {
                yChange += changeIn;

            }
            else
            {
                xChange += changeIn;

            }

        }

        //Draw our game elements
        public void drawSelf(SpriteBatch spriteBatch, SpriteFont font, Rectangle screenScale)
        {
            // Paints back to front: the background image stretched to screenScale, backdrop,
            // background layer, auras, action layer, mobs off ladders, the optional overlay, a
            // climbing first player, projectiles, foreground, then the indicators and menus.
            // Backdrop assets get half the scroll offsets, so they move at half the background
            // layer's rate.
            spriteBatch.Draw(backgroundImage, screenScale, Color.White);
            for (int i = 0; i < backdropLayerAssets.Count(); i++)
            {

                
                    backdropLayerAssets[i].setXChange((xChange )/2);
                    backdropLayerAssets[i].setYChange((yChange )/2);
                    spriteBatch.Draw(backdropLayerAssets[i].getGraphic(), new Vector2(backdropLayerAssets[i].getRect().X,
                       backdropLayerAssets[i].getRect().Y), backdropLayerAssets[i].getSourceRect(), Color.White,
                       backdropLayerAssets[i].getRotation(), new Vector2(0.0f, 0.0f), backdropLayerAssets[i].getScale(),
                       SpriteEffects.None, 0);
                
            }
            for (int i = 0; i < backgroundLayerAssets.Count(); i++)
            {

                    backgroundLayerAssets[i].setXChange(xChange);
                    backgroundLayerAssets[i].setYChange(yChange);
                    spriteBatch.Draw(backgroundLayerAssets[i].getGraphic(), new Vector2(backgroundLayerAssets[i].getRect().X,
                        backgroundLayerAssets[i].getRect().Y), backgroundLayerAssets[i].getSourceRect(), Color.White,
                        backgroundLayerAssets[i].getRotation(), new Vector2(0.0f, 0.0f), backgroundLayerAssets[i].getScale(),
                        SpriteEffects.None, 0);
                
            }
            spriteBatch.Draw(auraGraphic, aura1Rect, auraOpacity);
            spriteBatch.Draw(auraGraphic, aura2Rect, auraOpacity);

            // Action assets are drawn into width and height rectangles, which Load scaled; their
            // scale and rotation are not applied here.
            for (int i = 0; i < actionLayerAssets.Count(); i++)
            {
                
                spriteBatch.Draw(actionLayerAssets[i].getGraphic(), new Rectangle((int)actionLayerAssets[i].location.X, (int)actionLayerAssets[i].location.Y, actionLayerAssets[i].width, actionLayerAssets[i].height),
                    actionLayerAssets[i].getSourceRect(), Color.White);

            }

            // Mobs on a ladder are skipped here. The first player is drawn after the action layer
            // when climbing, so it appears in front of ladders.
            for (int c = 0; c < mobs.Count(); c++)
            {
                if (!mobs[c].getLadder())
                {


                    mobs[c].drawSelf(spriteBatch, new Vector2(scaleFactorX, scaleFactorY));
                }
            }


            // The overlay repeats every non-trigger action asset over the mobs. Level 1 never
            // shows it, and level 9 first draws the stage texture across the safe area.
            if (foreGroundVisible == true)
            {
                if (currLevelNumber != 1)
                {
                    if (currLevelNumber == 9)
                    {
                        spriteBatch.Draw(stage, titleSafeArea, Color.White);

                    }

                    for (int i = 0; i < actionLayerAssets.Count(); i++)
                    {
                
                        if (actionLayerAssets[i].getType().Equals("Trigger"))
                        {
                           
                        }
                        else{
                            spriteBatch.Draw(actionLayerAssets[i].getGraphic(), new Rectangle((int)actionLayerAssets[i].location.X, (int)actionLayerAssets[i].location.Y, actionLayerAssets[i].width, actionLayerAssets[i].height),
                                actionLayerAssets[i].getSourceRect(), Color.White);}

                    }
               }
            }
           
            if (players[0].getLadder())
            {
                players[0].drawSelf(spriteBatch, new Vector2(scaleFactorX, scaleFactorY));

            }
            for (int i = 0; i < proj.Count(); i++)
            {

                // Projectiles are drawn around their centre and offset by the scroll values
                // through getLocationRect.
                spriteBatch.Draw(proj[i].getGraphic(), proj[i].getLocationRect(xChange, yChange), null, Color.White, proj[i].getRotation(), new Vector2(proj[i].getGraphic().Width / 2, proj[i].getGraphic().Height / 2), SpriteEffects.None, 0);
            }

            // Foreground assets receive the full scroll offsets and are then drawn into getRect.
            for (int i = 0; i < foregroundLayerAssets.Count(); i++)
            {
                foregroundLayerAssets[i].setXChange(xChange);
                foregroundLayerAssets[i].setYChange(yChange);
                spriteBatch.Draw(foregroundLayerAssets[i].getGraphic(), foregroundLayerAssets[i].getRect(), Color.White);

            }


            if (upsideDownIndicator == true)
            {

                spriteBatch.Draw(upsideDown, upsideDownRect, upsideDownOpacity);
            }
            if (players[0].getDead() == true)
            {

                spriteBatch.Draw(DeadScreen, deadScreenLocation, deadScreenOpacity);

            }

            if (currentState == GameState.Paused)
            {
                spriteBatch.Draw(pauseScreen, pauseScreenLocation, Color.White);
                // Rows are spaced 175 scaled pixels apart, starting 420 below the pause screen's
                // top; at factor 1, row 2 is 770 down.
                pauseArrowLocation.Y = (int)(pauseScreenLocation.Y + ((420*scaleFactorY) + (175*scaleFactorY) * pauseChoice));
                spriteBatch.Draw(pauseArrow, pauseArrowLocation, Color.White);
            }
            else if (currentState == GameState.ConfirmOverride)
            {

                spriteBatch.Draw(overrideScreen, overrideScreenLocation, Color.White);


            }
            else if (currentState == GameState.OptionsScreen)
            {
                spriteBatch.Draw(optionsScreen, optionsScreenLocation, Color.White);
                // Tab X moves 70 scaled pixels per volume step from 660, so at factor 1 a step of
                // 5 is 1010 from the options screen's left. The options arrow Y is measured from
                // the pause screen's top: 250 plus 175 per row.
                optionsSoundFXTabLocation.X = (int)(optionsScreenLocation.X + (660 * scaleFactorX)+((70*scaleFactorX)*soundX));
                optionsMusicTabLocation.X = (int)(optionsScreenLocation.X + (660 *scaleFactorX) + ((70*scaleFactorX) * musicX));
                optionsArrowLocation.Y = (int)(pauseScreenLocation.Y + ((250*scaleFactorY) + (175*scaleFactorY) * optionsChoice));
                spriteBatch.Draw(optionsSoundFXTab, optionsSoundFXTabLocation, Color.White);
                spriteBatch.Draw(optionsMusicTab, optionsMusicTabLocation, Color.White);
                spriteBatch.Draw(pauseArrow, optionsArrowLocation, Color.White);
            }


        }
    }
}
