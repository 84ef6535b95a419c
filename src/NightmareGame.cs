using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Nightmare
{
    /// <summary>
    /// Drives the whole flow through mainState: Opening, then InTitle, TitleSequence, Playing, and
    /// Credits after the last level.
    /// </summary>
    public class NightmareGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Frames per title slide or logo display; the fade-out starts at frame 300, so this must
        /// stay above 300.
        /// </summary>
        private const int TITLESEQUENCECHANGETIME = 400;
        /// <summary>
        /// Alpha steps in a full fade, on the 0-100 scale the opacity setters take; counters
        /// compare against it with ==, so it must be reached exactly.
        /// </summary>
        private const int TITLESEQUENCEFADETIME = 100;
        private const int AMOUNTOFFRAMES = 6;
        private const int MAXINPUTS = 4;
        /// <summary>
        /// Levels run 0 to 13; level 0 is the menu level and 13 triggers the credits.
        /// </summary>
        private const int MAXLEVELS = 14;

        // Instructions
        private Rectangle tutor_location;
        private Texture2D tutorialscreen;

        //Second Instructions
        private Rectangle tutor2_location;
        private Texture2D tutorialscreen2;

        private Texture2D logoScreen;
        private Rectangle logoScreenLocation;
        private Color logoScreenColor = Color.White;
        private float logoScreenAlpha = 0;

        private Texture2D pressStartScreen;
        private Texture2D lastTitle;
        private Texture2D creditScreen;

        private Color startScreenColor = Color.White;
        private Rectangle pressStartScreenLocation;
        private Rectangle titleSequenceLocation;
        private Rectangle lastTitleLocation;
        private Rectangle creditScreenLocation;

        private Color titleSequenceColor = Color.White;
        private Color lastTitleColor = Color.White;

        private Texture2D press_tutor_img;
        private Rectangle press_tutor_pos;
        private int press_tutor_opacity;
        private int press_tutor_opac_mod = 1;
        private Color press_tutor_color = Color.White;

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private Player player;
        private Player playerTwo;
        private Level currLevel;

        private float screenscaleX;
        private float screenscaleY;
        private Rectangle screenScale;

        private Matrix SpriteScale;

        private Song currentMusic;

        private Rectangle titleSafe;

        private GameState mainState;

        private bool titleSequenceChange = true;
        private bool titleFadeOut = false;
        private bool drawLastTitle = true;
        private bool openingFade = true;

        private List<Texture2D> titleSequence;

        private float soundX = 5f;
        private float musicX = 5f;

        private int sequenceFrameNumber = 0;
        private int counter = 0;
        private int titleSequenceModifier = 1;
        private int titleSequenceAlpha = 0;
        private int startScreenAlpha = 0;
        /// <summary>
        /// Starts fully opaque and drops 0.5 per frame, reaching exactly 0 after 200 frames because
        /// 0.5 is exact in float.
        /// </summary>
        private float lastTitleAlpha = 100;
        private double creditY;

        /// <summary>
        /// Design resolution; titleSafe sizes are divided by these to get the scale factors.
        /// </summary>
        private int SCALEWIDTH = 1920;
        private int SCALEHEIGHT = 1080;

        // Used to see if the tutorial should currently be drawn
        private bool draw_tutorial = false;
        private bool drawSecondTutorial = false;

        // Variable to see if the user is currently pressing the tutorial button
        private bool prev_tutor_press = false;

        //To control if more than one player can play.
        private bool twoPlayers;
        private SpriteFont font;

        //Used to pick saved game.
        private StorageDevice device;
        private bool needMemoryChoice = false;

        public NightmareGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = SCALEWIDTH;
            graphics.PreferredBackBufferHeight = SCALEHEIGHT;
            graphics.IsFullScreen = true;

            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            Content.RootDirectory = "Content";

        }

        public float SoundX
        {
            get { return soundX; }
            set { soundX = value; }
        }

        public float MusicX
        {
            get { return musicX; }
            set { musicX = value; }
        }

        protected override void Initialize()
        {
            titleSequence = new List<Texture2D>();

            titleSafe = GraphicsDevice.Viewport.TitleSafeArea;
            // The first player starts with no profile; one is attached when Start is pressed on
            // the title screen.
            player = new Player(new Vector2(0, 0), Content, null, GraphicsDevice.Viewport.AspectRatio);
            // Added then removed right away below, so the level knows the second player while only
            // one actually plays.
            playerTwo = new Player(player.getLocation(), Content, null, GraphicsDevice.Viewport.AspectRatio);

            setStartScreenOpacity(0);
            

            mainState = GameState.Opening;

            //Starts the game by playing the press start music.
            currentMusic = Content.Load<Song>("Music/PressStartMusic");
            MediaPlayer.Play(currentMusic);

            font = Content.Load<SpriteFont>("myFont");
            currLevel = new Level(Content.Load<Texture2D>("nullTexture"), graphics, 0, this, titleSafe);
            // The content name is built from the level number, so level 0 loads "level0".
            currLevel.Load("level" + currLevel.getCurrLevelNumber(), Content);
            currLevel.addNewPlayer(player);
            currLevel.addNewPlayer(playerTwo);
            currLevel.removePlayer(playerTwo);
            twoPlayers = false;

            base.Initialize();
        }
       
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Example: a 1728-wide title-safe area gives 1728/1920 = 0.9.
            screenscaleX = (float)titleSafe.Width/SCALEWIDTH;
            screenscaleY = (float)titleSafe.Height/SCALEHEIGHT;

            //Sending title safe to all the levels to make sure the game is drawing in the safe space.
            currLevel.setTitleSafe(titleSafe);

            //Loads the level.
            currLevel.loadContent(Content,graphics);

            // Slides start invisible and fade in from alpha 0.
            setSequenceOpacity(0);

            // Loads all the opening titles, putting them in an array for easy slideshow access.
            for (int i = 1; i < AMOUNTOFFRAMES + 1; i++)
            {
                titleSequence.Add(Content.Load<Texture2D>("TitleSequence/TitleText"+i));
            }

            //Prepping last title "Nightmare" that slowly becomes transparent.
            lastTitle = Content.Load<Texture2D>("TitleSequence/LastTitle");

            screenScale = titleSafe;

            //Loads/scales the press start screen which also acts as the title screen for the game.
            pressStartScreen = Content.Load<Texture2D>("TitleSequence/PressStartScreen");
            pressStartScreenLocation = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            SpriteScale = Matrix.CreateScale(screenscaleX, screenscaleY, 1);

            //Preps the Title sequence to be placed in the middle of the screen.
            titleSequenceLocation = new Rectangle(0,0,graphics.GraphicsDevice.Viewport.Width,
                                                   graphics.GraphicsDevice.Viewport.Height);
            lastTitleLocation = titleSafe;

            //Loads in the logo screen for the beginning of the game.
            logoScreen = Content.Load<Texture2D>("TitleSequence/LogoScreen");
            logoScreenLocation = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            
            tutorialscreen = Content.Load<Texture2D>("Misc/tutorial_src");
            tutorialscreen2 = Content.Load<Texture2D>("Misc/tutorial_src2");

            // Loads the press for tutorial message that appears in the lower part of the screen.
            press_tutor_img = Content.Load<Texture2D>("Misc/press_for_tutorial");
            tutor_location = titleSafe;
            tutor2_location = titleSafe;
            // Position is given in 1920x1080 design pixels, scaled into the title-safe area: at
            // scale 0.9, 632 becomes 568 past titleSafe.X.
            press_tutor_pos = new Rectangle((int)(titleSafe.X + 632f * screenscaleX), (int)(titleSafe.Y + 1016f * screenscaleY), (int)(press_tutor_img.Width * screenscaleX), (int)(press_tutor_img.Height * screenscaleY));
            press_tutor_opacity = 0;

            // Loads the credit screen that rolls at the end of the game.
            creditScreen = Content.Load<Texture2D>("Misc/CreditScreen");
            // Starts just below the title-safe height so the credits scroll up into view.
            creditScreenLocation = new Rectangle(titleSafe.X, titleSafe.Height, titleSafe.Width, (int)(creditScreen.Height * screenscaleY));
            creditY = creditScreenLocation.Y;

        }

        /// <summary>
        /// Used to unload and set back to default state a level.
        /// </summary>
        public void restart()
        {
            //Sets music off for a second.
            MediaPlayer.Stop();

            //Creates a copy of the level, turns gravity on and sends it to draw. 
            currLevel = new Level(Content.Load<Texture2D>("nullTexture"), graphics, 0, this, titleSafe);
            currLevel.Load("level" + currLevel.getCurrLevelNumber(), Content);
            currLevel.loadContent(Content, graphics);
            player.setGravity(1);
            currLevel.addPlayer(player);
            if (twoPlayers)
            {
                playerTwo.setGravity(1);
                currLevel.addPlayer(playerTwo);
            }

            //Plays title music again.
            currentMusic = Content.Load<Song>("Music/NightmareTitleMusic");
            MediaPlayer.Play(currentMusic);
        }

        /// <summary>
        /// Used to load the next saved level.
        /// </summary>
        public int loadSave(StorageDevice deviceIn)
        {
            // Level 1 is the default whenever there is no device, no file or any failure while
            // reading.
            int level = 1;

            //Tries to load the level saved in the storage device for the game.  The level is just an integer which corresponds to a level.
            try
            {
                //Trims the devices connection to our directory, uses that to create a new directory using it as the path.
                if (deviceIn != null && deviceIn.IsConnected)
                {
                    // Opens the container on the stored device field, not on deviceIn; only
                    // deviceIn is checked for null and connection.
                    using StorageContainer container = device.OpenContainer("Nightmare");
                    string filename = Path.Combine(container.Path, "saveFile.nm");

                    //If the file exists, reader loads in the integer formatted level.  If it doesn't exist, it sets to level 1.
                    if (File.Exists(filename))
                    {
                        using FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        if (stream != null)
                        {
                            BinaryReader reader = new BinaryReader(stream);
                            // The save file holds a single Int32 level number, matching what save
                            // writes.
                            level = reader.ReadInt32();
                        }
                        else
                        {
                            level = 1;
                        }
                    }
                    else
                    {
                        level = 1;
                    }
                }
                else
                {
                    level = 1;
                }


            }
            catch (Exception) //If the file cannot be loaded for any reason, the level stays level 1.
            {
            }
            return level;
        }

        /// <summary>
        /// Saves the current file name.
        /// </summary>
        public void save(StorageDevice deviceIn)
        {
            //Tries to save the current level (Only saves the number of the level).
            try
            {
                //Trims the devices connection to our directory, uses that to create a new directory using it as the path.
                if (deviceIn != null && deviceIn.IsConnected)
                {
                    // Uses the device field as well; the only check done is on deviceIn.
                    using (StorageContainer container = device.OpenContainer("Nightmare"))
                    {
                        string filename = Path.Combine(container.Path, "saveFile.nm");

                        FileStream stream = null;
                        if (!File.Exists(filename))
                        {
                            stream = File.Create(filename);
                        }
                        else
                        {
                            // Opening an existing file without truncating works because the
                            // content is always one 4-byte Int32 written at the start.
                            stream = File.Open(filename, FileMode.Open);
                        }

                        BinaryWriter writer = new BinaryWriter(stream);
                        // Writes only the level number as a 32-bit integer.
                        writer.Write(currLevel.getCurrLevelNumber());
                        stream.Close();
                        container.Dispose();
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// All the set functions allow us to change the opacity of images.
        /// They take floats 1-100 and change the alphas accordingly.
        /// </summary>
        public void setStartScreenOpacity(float opacIn)
        {
            // Example: 50 becomes (50/100)*255 = 127. Values outside 0-100 do not clamp and wrap
            // when cast to byte.
            startScreenColor.A = (byte)((opacIn / 100f) * 255);
        }
        public void setSequenceOpacity(float opacIn)
        {
            titleSequenceColor.A = (byte)((opacIn / 100f) * 255);
        }
        public void setPressTutorOpacity(float opacIn)
        {
            press_tutor_color.A = (byte)((opacIn / 100f) * 255);
        }
        public void setLastTitleOpacity(float opacIn)
        {
            lastTitleColor.A = (byte)((opacIn / 100f) * 255);
        }
        public void setLogoOpacity(float opacIn)
        {
            logoScreenColor.A = (byte)((opacIn / 100f) * 255);
        }

        /// <summary>
        /// Function I made to allow for easy song changing.  IInput a corresponding number to each level and it'll pick the right music.
        /// </summary>
        public void changeMusic(int musicIn)
        {
            // Every song change stops the current one first.
            MediaPlayer.Stop();
            switch (musicIn)
            {
                // Title music turns repeat back on, since the credits case turns it off.
                case 0:
                    if (!MediaPlayer.IsRepeating)
                    {
                        MediaPlayer.IsRepeating = true;
                    }
                    currentMusic = Content.Load<Song>("Music/NightmareTitleMusic");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 1:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel1Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 2:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel2Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 3:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel3Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 4:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel4Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 5:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel5Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 6:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel6Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 7:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel7Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 8:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel8Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 9:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel9Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 10:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel10Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 11:
                    currentMusic = Content.Load<Song>("Music/NightmareLevel11Music");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 12:
                    currentMusic = Content.Load<Song>("Music/NightmareTitleMusic");
                    MediaPlayer.Play(currentMusic);
                    break;
                case 13:
                    currentMusic = Content.Load<Song>("Music/NightmareCreditMusic");
                    MediaPlayer.Play(currentMusic);
                    // Credits play once; case 0 or resetToTitle turns repeat on again.
                    MediaPlayer.IsRepeating = false;
                    break;
                default:
                    currentMusic = Content.Load<Song>("Music/NightmareTitleMusic");
                    MediaPlayer.Play(currentMusic);
                    break;
            }

        }

        /// <summary>
        /// Loads/draws a new map based on the current level from the save.
        /// </summary>
        public void loadMap()
        {
            // The level comes from the player's storage device and is 1 when nothing can be read.
            int mapNum = loadSave(player.Device);

            gotoMap(mapNum);

        }

        /// <summary>
        /// Takes a map number and changes the current level to that level.  Good for optimization and for testing.
        /// </summary>
        public void gotoMap(int mapNum)
        {
            currLevel = new Level(Content.Load<Texture2D>("nullTexture"), graphics, mapNum, this, titleSafe);
            currLevel.Load("level" + currLevel.getCurrLevelNumber(), Content);

            changeMusic(mapNum);

            player.setGravity(1);
            currLevel.addPlayer(player);
            currLevel.loadContent(Content, graphics);

            // Jumping straight to level 13 needs the credits state so the credits start scrolling.
            if (mapNum == 13)
            {
                mainState = GameState.Credits;
            }

        }

        /// <summary>
        /// Works similar to loadMap, but instead increments from one level to the next.  Essentially the only way to change levels,
        /// once the level at the end is finished returns to level 0 (The menu)(there are 14 levels.)
        /// </summary>
        public void changeMap()
        {
            int levelNumber = currLevel.getCurrLevelNumber();
            levelNumber++;

            // Wraps past the last level back to menu level 0.
            if (levelNumber >= MAXLEVELS)
            {
                levelNumber = 0;
            }

            // Trial players are stopped before level 4: the marketplace is shown and they go back
            // to the menu.
            if (Guide.IsTrialMode && levelNumber == 4)
            {
                 if (!Guide.IsVisible)
                 {
                     Guide.ShowMarketplace(player.getPlayerIndex());
                 }
                 levelNumber = 0;
            }

            // Credits start on level 13; when they finish scrolling, Update calls changeMap again,
            // which wraps to 0.
            if (levelNumber == 13)
            {
                mainState = GameState.Credits;
            }

            currLevel = new Level(Content.Load<Texture2D>("nullTexture"), graphics, levelNumber, this, titleSafe);
            currLevel.Load("level" + currLevel.getCurrLevelNumber(), Content);

            // The level number picks the track, so the music table has to line up with the level
            // numbers.
            changeMusic(levelNumber);

            player.setGravity(1);
            currLevel.addPlayer(player);
            // Player two is only re-added when two-player mode is on.
            if (twoPlayers)
            {
                playerTwo.setGravity(1);
                currLevel.addPlayer(playerTwo);
            }
            currLevel.loadContent(Content, graphics);
        }

        /// <summary>
        /// Allows the game to unload resources.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Used to return to the title when the player's storage device is disconnected.  Resets everything to the default level 0 setting, but retains
        /// the proper song to allow the game to restart.
        /// </summary>
        private void resetToTitle()
        {
            MediaPlayer.Stop();
            // Restores repeat in case the credits turned it off.
            if (!MediaPlayer.IsRepeating)
            {
                MediaPlayer.IsRepeating = true;
            }
            //Sets the main-menu state, and plays the appropriate music as they return to the menu.
            currLevel = new Level(Content.Load<Texture2D>("nullTexture"), graphics, 0, this, titleSafe);
            currLevel.Load("level" + currLevel.getCurrLevelNumber(), Content);
            currLevel.loadContent(Content, graphics);
            player.setGravity(1);
            currLevel.addPlayer(player);
            currentMusic = Content.Load<Song>("Music/PressStartMusic");
            titleFadeOut = false;
            // Goes to InTitle, not Opening, so the logo is not shown again.
            mainState = GameState.InTitle;
            MediaPlayer.Play(currentMusic);

        }

        public void changeTutorial()
        { 
            draw_tutorial = !draw_tutorial;
        }

        /// <summary>
        /// XNA game update function.  Processes user input/animates/checks for changes in the game.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {

            //Checks to display the memory picker box.
            if (needMemoryChoice)
            {
                // The storage selector cannot open while the Guide is up, so it is tried again
                // each frame until the Guide closes.
                if (!Guide.IsVisible)
                {
                    // Read again, since a sign-in through the Guide may have given a profile.
                    player.Profile = Gamer.SignedInGamers[player.getPlayerIndex()];
                    if (player.Profile != null)
                    {
                        object getDevice = "Get Player Storage Device";
                        Guide.BeginShowStorageDeviceSelector(player.getPlayerIndex(), new AsyncCallback(GetDevice), getDevice);
                    }
                    // Cleared even when there is no profile, so there is only one more try.
                    needMemoryChoice = false;
                }
            }

            //Makes sure the players device is still plugged in, resets the game when they disconnect.
            if (player.Device != null)
            {
                if (!player.Device.IsConnected)
                {
                    resetToTitle();
                    // Cleared after the reset so this check does not fire again on the next frame.
                    player.Device = null;
                }
            }

            //MAIN GAME LOGIC HERE:
            if (mainState == GameState.Playing || mainState == GameState.Credits)
            {
                //Each press of the back button steps through the first tutorial, the second tutorial
                //and then hides them again.
                if (GamePad.GetState(player.getPlayerIndex()).Buttons.Back == ButtonState.Pressed)
                {
                    // Edge trigger: holding Back moves only one step until it is released.
                    if (!prev_tutor_press)
                    {
                        // Cycles first tutorial, then second, then hidden.
                        if (draw_tutorial)
                        {
                            changeTutorial();
                            drawSecondTutorial = true;
                        }
                        else if (drawSecondTutorial)
                        {
                            drawSecondTutorial = false;
                        }
                        else
                        {
                            draw_tutorial = true;
                        }
                        // User just pressed the back button
                        prev_tutor_press = true;
                    }
                }

                // Draw tutorial button fading out
                if (currLevel.getCurrLevelNumber() == 0)
                {
                    // Bounces between 0 and 100 one step per frame, because it starts at 0 and the
                    // exact == checks turn it around at each end.
                    press_tutor_opacity += press_tutor_opac_mod;
                    if (press_tutor_opacity == TITLESEQUENCEFADETIME)
                    {
                        press_tutor_opac_mod = -1;
                    }
                    if (press_tutor_opacity == 0)
                    {
                        press_tutor_opac_mod = 1;
                    }
                    setPressTutorOpacity(press_tutor_opacity);
                }

                // User is not continually holding down the key.
                if (GamePad.GetState(player.getPlayerIndex()).Buttons.Back == ButtonState.Released)
                {
                    prev_tutor_press = false;
                }
                
                if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                    this.Exit();

                //MAIN UPDATE LOOP HERE, checks return value.  When true is returned the game exits.
                if (currLevel.Update(gameTime))
                   this.Exit();



                // The "Nightmare" title fades over gameplay once; after alpha hits 0 it is never
                // drawn again.
                if (drawLastTitle)
                {
                    lastTitleAlpha -= .5f;
                    setLastTitleOpacity(lastTitleAlpha);

                    if (lastTitleAlpha == 0)
                    {
                        drawLastTitle = false;
                    }
                }
            }
            else if (mainState == GameState.TitleSequence)//Main sequence loop.
            {


                // Every 400 frames moves to the next slide; after the sixth it switches to Playing
                // before Draw can index past the list.
                if (counter == TITLESEQUENCECHANGETIME)
                {
                    counter = 0;
                    sequenceFrameNumber++;
                    titleSequenceAlpha = 0;
                    titleSequenceModifier = 1;
                    if (sequenceFrameNumber == AMOUNTOFFRAMES)
                    {
                        mainState = GameState.Playing;
                        titleSequenceModifier = 1;
                    }

                }
                else
                {
                    counter++;
                    //Fades images in and out.
                    if (titleSequenceChange)
                    {
                        titleSequenceAlpha+=titleSequenceModifier;
                        if (titleSequenceAlpha == TITLESEQUENCEFADETIME)
                        {
                            titleSequenceChange = false;
                        }
                    }
                    // At frame 300 the slide starts fading out; by 400 the alpha is back to 0.
                    if (counter == 300)
                    {
                        titleSequenceModifier = -1;
                        titleSequenceChange = true;

                    }
                    setSequenceOpacity(titleSequenceAlpha);
                }
          
                //Skips to the main screen state (which is currently just playing).
                if (GamePad.GetState(player.getPlayerIndex()).Buttons.A == ButtonState.Pressed)
                {
                    mainState = GameState.Playing;
                }
            }
            else if (mainState == GameState.InTitle)
            {
                //Waits for the user to press start, fading in the start screen.
                if (!titleFadeOut)
                {
                    //If there are still more opactiy changeable, increase it.
                    if (startScreenAlpha != TITLESEQUENCEFADETIME)
                    {
                        // Fades in one step per frame until it reaches 100.
                        startScreenAlpha++;
                        setStartScreenOpacity(startScreenAlpha);
                    }
                    //Loops through the different possible input buttons here.
                    for (int i = 0; i < MAXINPUTS; i++)
                    {
                        //Activates main gameplay section when the player has picked a character by pressing start.
                        if (GamePad.GetState((PlayerIndex)i).IsButtonDown(Buttons.Start))
                        {
                            MediaPlayer.Play(currentMusic);
                            //For this controller/character, sets this character's assigned index to the controller index.

                            player.setPlayerIndex((PlayerIndex)i);
                            // Looks up the profile on the controller that pressed Start.
                            SignedInGamer signedInGamer = Gamer.SignedInGamers[player.getPlayerIndex()];
                            if (signedInGamer != null)
                            {
                                player.Profile = signedInGamer;
                            }
                            else
                            {
                                // Shows the sign-in Guide; the profile read right after may still
                                // be null while the Guide is open.
                                Guide.ShowSignIn(1, false);
                                player.Profile = Gamer.SignedInGamers[player.getPlayerIndex()];
                            }

                            if (!Guide.IsVisible)
                            {
                                if (player.Profile != null)
                                {
                                    object getDevice = "Get Player Storage Device";
                                    Guide.BeginShowStorageDeviceSelector(player.getPlayerIndex(), new AsyncCallback(GetDevice), getDevice);
                                }
                            }
                            else
                            {
                                // The Guide is open, so the storage selector is deferred to the
                                // needMemoryChoice check in Update.
                                needMemoryChoice = true;
                            }

                            if (player.Profile != null)
                            {
                                // Sets a fixed presence mode by its numeric value.
                                player.Profile.Presence.PresenceMode = (GamerPresenceMode)39;
                            }
                            MediaPlayer.Stop();
                            currentMusic = Content.Load<Song>("Music/NightmareTitleMusic");
                            MediaPlayer.Play(currentMusic);
                            titleFadeOut = true;
                            // Only the first controller found pressing Start is taken.
                            break;
                        }
                    }
                }
                else
                {
                    startScreenAlpha--;
                    setStartScreenOpacity(startScreenAlpha);
                    if (startScreenAlpha == 0)
                    {
                        mainState = GameState.TitleSequence;
                        titleFadeOut = false;
                        //Makes sure the start screen is reset for when a user comes back to the menu.
                        startScreenAlpha = TITLESEQUENCEFADETIME;
                        setStartScreenOpacity(startScreenAlpha);
                        // The slides start over from the first when a user comes back.
                        sequenceFrameNumber = 0;
                    }
                }

            }
            else if (mainState == GameState.Opening)
            {
                counter++;

                //Fades the logo in and out.
                if (openingFade)
                {
                    // Uses the same modifier as the title slides; it is set back to 1 before
                    // leaving this state.
                    logoScreenAlpha += titleSequenceModifier;
                    if (logoScreenAlpha == TITLESEQUENCEFADETIME)
                    {
                        titleSequenceModifier = -1;
                        openingFade = false;
                    }
                }

                //Starts the opening fade back up.
                if (counter == 300)
                {
                    openingFade = true;
                }

                //Sends them to the title
                if (counter == TITLESEQUENCECHANGETIME)
                {
                    titleSequenceModifier = 1;
                    counter = 0;
                    mainState = GameState.InTitle;
                }
                setLogoOpacity(logoScreenAlpha);
            }
            // Checked on its own rather than as an else branch, so the credits scroll on top of
            // level updates in the same frame.
            if (mainState == GameState.Credits)
            {
                // Scrolls half a pixel per frame; once fully off the top it changes map back to
                // level 0, play goes on there, and the next roll starts below the screen.
                creditY-=.5;
                if (creditY <= -creditScreen.Height * screenscaleY)
                {
                    changeMap();
                    mainState = GameState.Playing;
                    creditY = titleSafe.Height + creditScreen.Height * screenscaleY;
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Async callback for the storage selector; the device is kept only when one was chosen and
        /// is connected.
        /// </summary>
        public void GetDevice(IAsyncResult result)
        {
            device = Guide.EndShowStorageDeviceSelector(result);
            if (device != null && device.IsConnected)
            {
                player.Device = device;
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            
            // Non-premultiplied, as XNA 3.1 blended, so the opacity setters fade what they tint.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Overlays are drawn after the level, so the title and tutorials sit on top of it.
            if (mainState == GameState.Playing || mainState == GameState.Credits)
            {
                currLevel.drawSelf(spriteBatch, font, screenScale);

                if (currLevel.getCurrLevelNumber() == 0)
                {
                    spriteBatch.Draw(press_tutor_img, press_tutor_pos, press_tutor_color);
                }
                if (drawLastTitle)
                {
                    spriteBatch.Draw(lastTitle, lastTitleLocation, lastTitleColor);
                }
                if (draw_tutorial)
                {
                    spriteBatch.Draw(tutorialscreen, tutor_location, Color.White);
                }
                if (drawSecondTutorial)
                {
                    spriteBatch.Draw(tutorialscreen2, tutor2_location, Color.White);
                }


            }
            else
            {
                if (mainState == GameState.TitleSequence)
                    spriteBatch.Draw(titleSequence[sequenceFrameNumber], titleSequenceLocation, titleSequenceColor);
                else if (mainState == GameState.Opening)
                    spriteBatch.Draw(logoScreen, logoScreenLocation, logoScreenColor);
                else if (mainState == GameState.InTitle)
                    spriteBatch.Draw(pressStartScreen, pressStartScreenLocation, startScreenColor);
            }

            if (mainState == GameState.Credits)
            {
                // The double creditY is truncated here so the half-pixel scroll builds up
                // smoothly.
                creditScreenLocation.Y = (int)(creditY);
                spriteBatch.Draw(creditScreen, creditScreenLocation, Color.White);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
