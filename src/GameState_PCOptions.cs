/*
 * A singleton options menu with four rows: key config, reticle colour, controlling player and
 * back. Each mainUpdate compares the current and previous gamepad, keyboard and mouse snapshots
 * held on Game1 to detect fresh presses. It moves the highlight through the clamped ItemSelected
 * property, then acts through chooseItem, moveLeft and moveRight. Those methods change shared
 * settings on Game1 (CurrentData.ReticleColour, ControllingPlayer) or switch game state.
 * backgroundUpdate scrolls a wrapping tiled background, and mainDraw renders everything in
 * coordinates scaled by 4 under the ResolutionHelper transform.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
    public class GameState_PCOptions : GameState
    {
        // singleton stuff
        private static GameState_PCOptions instance;
        /// <summary>
        /// Both sheets are loaded in customLoadContent and must be loaded before mainDraw runs.
        /// </summary>
        private Texture2D optionsMenuTexture, backgroundTexture;

        /// <summary>
        /// Backing value for ItemSelected; always write through the property so the 0..3 clamp and
        /// the move sound apply.
        /// </summary>
        private int itemSelected = 0;

        /// <summary>
        /// Scroll offset of the background grid, kept by the BGPosition setter within one tile
        /// (0..1012 by 0..672).
        /// </summary>
        private Vector2 bgPosition = Vector2.Zero;

        /// <summary>
        /// Added to BGPosition on each backgroundUpdate call, so the tiles drift 1.5 units left and
        /// 1 unit down per update.
        /// </summary>
        private Vector2 BG_SCROLL_SPEED = new Vector2(-1.50f, 1f);

        /// <summary>
        /// Private so the only instance comes from GetInstance; menuMusic is a field of the base
        /// state.
        /// </summary>
        private GameState_PCOptions(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        /// <summary>
        /// Creates the state on first call and returns the same object afterwards, so selection and
        /// scroll position carry over between visits unless Reset is called.
        /// </summary>
        public static GameState_PCOptions GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_PCOptions(Game1.GetInstance());
            }
            return instance;
        }

        protected override void customLoadContent()
        {
            // Sprite sheet that holds the title, the row graphics, their highlighted variants, the
            // slider and the player labels.
            optionsMenuTexture = game.Content.Load<Texture2D>("Sprites/Menus/menuSprites");
            backgroundTexture = game.Content.Load<Texture2D>("Sprites/Menus/wrynBackground");
            base.customLoadContent();
        }

        private int ItemSelected
        {
            get
            {
                return itemSelected;
            }

            set
            {
                // Compares before clamping; because mouse hover assigns the same index every
                // frame, the sound plays only when the row actually changes.
                if (itemSelected != value)
                {
                    MIRIZOAudioEngine.GetInstance().PlaySound("menuMove");
                }

                itemSelected = value;

                // Clamps to 0..3, one index per row, with no wrap-around: Up on row 0 stays on row
                // 0.
                if (itemSelected < 0)
                {
                    itemSelected = 0;
                }

                if (itemSelected > 3)
                {
                    itemSelected = 3;
                }
            }
        }

        public Vector2 BGPosition
        {
            get { return bgPosition; }
            set
            {
                bgPosition = value;
                // Wraps each axis by a single tile (253*4 = 1012 wide, 168*4 = 672 high), e.g. X =
                // -1.5 becomes 1010.5 and Y = 673 becomes 1; one correction only, so this assumes
                // steps smaller than a tile, as the scroll speed is.
                if (bgPosition.X > 253 * 4)
                {
                    bgPosition.X -= 253 * 4;
                }
                if (bgPosition.X < 0)
                {
                    bgPosition.X += 253 * 4;
                }

                if (bgPosition.Y > 168 * 4)
                {
                    bgPosition.Y -= 168 * 4;
                }
                if (bgPosition.Y < 0)
                {
                    bgPosition.Y += 168 * 4;
                }
            }
        }

        public override void Reset()
        {
            // Goes through the property, so resetting from a row other than 0 also plays the move
            // sound.
            ItemSelected = 0;
            base.Reset();
        }

        protected override void backgroundUpdate(GameTime gameTime)
        {
            // Vector addition followed by the setter's wrap.
            BGPosition += BG_SCROLL_SPEED;
        }

        /// <summary>
        /// Each test pairs a current state (gps, kbs) with the previous one (pgps, pkbs) so a held
        /// input fires once; &amp;&amp; binds tighter than ||, so each line is one complete press
        /// test.
        /// </summary>
        protected override void mainUpdate(GameTime gameTime)
        {

            // CONTROL LOGIC

            // UP CONTROL
            if (Game1.gps.DPad.Up == ButtonState.Pressed && Game1.pgps.DPad.Up != ButtonState.Pressed ||   // dpad
                Game1.gps.ThumbSticks.Left.Y >= Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.Y < Game1.MENU_THUMBSTICK_THRESHHOLD ||
                Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Up) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_Up) ||
                Game1.kbs.IsKeyDown(Keys.Up) && Game1.pkbs.IsKeyUp(Keys.Up)) // keyboard
            {
                ItemSelected--;
            }

            // DOWN CONTROL
            if (Game1.gps.DPad.Down == ButtonState.Pressed && Game1.pgps.DPad.Down != ButtonState.Pressed ||   // dpad
                Game1.gps.ThumbSticks.Left.Y <= -Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.Y > -Game1.MENU_THUMBSTICK_THRESHHOLD ||
                Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Down) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_Down) ||
                 Game1.kbs.IsKeyDown(Keys.Down) && Game1.pkbs.IsKeyUp(Keys.Down)) // keyboard
            {
                ItemSelected++;
            }

            // Mouse hover region in screen space, X 120..1120 and Y 252..592, split into bands: Y
            // above 528 selects row 3, above 376 row 2, above 312 row 1, otherwise row 0 (e.g. Y =
            // 400 gives row 2). It runs after the Up and Down handling, so while the cursor rests
            // here it overrides a keyboard move in the same frame.
            if (Game1.CursorPosition_ScreenSpace.X > 30 * 4 && Game1.CursorPosition_ScreenSpace.X < 280 * 4 &&
                Game1.CursorPosition_ScreenSpace.Y > 63 * 4 && Game1.CursorPosition_ScreenSpace.Y < 148 * 4)
            {
                if (Game1.CursorPosition_ScreenSpace.Y > 132 * 4)
                {
                    ItemSelected = 3;
                }
                else if (Game1.CursorPosition_ScreenSpace.Y > 94 * 4)
                {
                    ItemSelected = 2;
                }
                else if (Game1.CursorPosition_ScreenSpace.Y > 78 * 4)
                {
                    ItemSelected = 1;
                }
                else
                {
                    ItemSelected = 0;
                }
                // A click counts only inside the region and only on the frame the left button goes
                // down.
                if (Game1.mouseState.LeftButton == ButtonState.Pressed && Game1.previousMouseState.LeftButton != ButtonState.Pressed)
                {
                    chooseItem();
                }
            
            }

                // CHOOSING LOGIC
            if (Game1.gps.Buttons.A == ButtonState.Pressed && Game1.pgps.Buttons.A != ButtonState.Pressed ||
                Game1.gps.Buttons.Start == ButtonState.Pressed && Game1.pgps.Buttons.Start != ButtonState.Pressed ||
                Game1.kbs.IsKeyDown(Keys.Space) && Game1.pkbs.IsKeyUp(Keys.Space) ||
                Game1.kbs.IsKeyDown(Keys.Enter) && Game1.pkbs.IsKeyUp(Keys.Enter))
            {
                chooseItem();
            }

            // Left and Right change the value of the highlighted row rather than moving the
            // highlight.
            if (Game1.gps.DPad.Left == ButtonState.Pressed && Game1.pgps.DPad.Left != ButtonState.Pressed ||
                Game1.gps.ThumbSticks.Left.X <= -Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.X > -Game1.MENU_THUMBSTICK_THRESHHOLD ||
                Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Left) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_Left) ||
                Game1.kbs.IsKeyDown(Keys.Left) && Game1.pkbs.IsKeyUp(Keys.Left))
            {
                moveLeft();
            }

            if (Game1.gps.DPad.Right == ButtonState.Pressed && Game1.pgps.DPad.Right != ButtonState.Pressed ||
                Game1.gps.ThumbSticks.Left.X >= Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.X < Game1.MENU_THUMBSTICK_THRESHHOLD ||
                Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Right) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_Right) ||
                Game1.kbs.IsKeyDown(Keys.Right) && Game1.pkbs.IsKeyUp(Keys.Right))
            {
                moveRight();
            }



            // Cancel returns to the main options screen whatever row is highlighted.
            if (Game1.gps.Buttons.B == ButtonState.Pressed && Game1.pgps.Buttons.B != ButtonState.Pressed ||
                Game1.gps.Buttons.Back == ButtonState.Pressed && Game1.pgps.Buttons.Back != ButtonState.Pressed ||
                Game1.kbs.IsKeyDown(Keys.Escape) && Game1.pkbs.IsKeyUp(Keys.Escape)) // keyboard
            {
                game.ChangeGameState(GameState_Options.GetInstance());
            }

            base.mainUpdate(gameTime);
        }

        /// <summary>
        /// Row 1 has no select action and is changed only with Left and Right.
        /// </summary>
        private void chooseItem()
        {
            if (ItemSelected == 0)
            {
                // set up keyboard stuff
                game.ChangeGameState(GameState_KeyConfig.GetInstance());
                MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");

            }
            else if (ItemSelected == 2)
            {
                // Switches only between players One and Four; any other value becomes One.
                if (Game1.ControllingPlayer == PlayerIndex.One)
                {
                    Game1.ControllingPlayer = PlayerIndex.Four;
                }
                else
                {
                    Game1.ControllingPlayer = PlayerIndex.One;
                }
                MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
            }
            else if (ItemSelected == 3)
            {
                game.ChangeGameState(GameState_Options.GetInstance());
            }
        }

        private void moveLeft()
        {
            switch (ItemSelected)
            {
                case 1: // color
                    {
                        // ReticleColour is held within 0..20, which also bounds the slider fill
                        // drawn in mainDraw.
                        Game1.CurrentData.ReticleColour--;
                        if (Game1.CurrentData.ReticleColour < 0)
                        {
                            Game1.CurrentData.ReticleColour = 0;
                        }
                        if(Game1.CurrentData.ReticleColour > 20)
                        {
                            Game1.CurrentData.ReticleColour = 20;
                        }
                        MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
                    }
                    break;
                // Same toggle as chooseItem row 2, so Left and Right both flip One and Four.
                case 2: // controlling player
                    {
                        if (Game1.ControllingPlayer == PlayerIndex.One)
                        {
                            Game1.ControllingPlayer = PlayerIndex.Four;
                        }
                        else
                        {
                            Game1.ControllingPlayer = PlayerIndex.One;
                        }
                        MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirror of moveLeft; only rows 1 and 2 react, and rows 0 and 3 ignore Right.
        /// </summary>
        private void moveRight()
        {
            switch (ItemSelected)
            {
                case 1: // color
                    {
                        Game1.CurrentData.ReticleColour++;
                        if (Game1.CurrentData.ReticleColour < 0)
                        {
                            Game1.CurrentData.ReticleColour = 0;
                        }
                        if(Game1.CurrentData.ReticleColour > 20)
                        {
                            Game1.CurrentData.ReticleColour = 20;
                        }
                        MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
                    }
                    break;
                case 2: // controlling player
                    {
                        if (Game1.ControllingPlayer == PlayerIndex.One)
                        {
                            Game1.ControllingPlayer = PlayerIndex.Four;
                        }
                        else
                        {
                            Game1.ControllingPlayer = PlayerIndex.One;
                        }
                        MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
                    }
                    break;
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            // PointClamp keeps the 4x-scaled sprites sharp, and the transformation matrix maps the
            // 1280x720 layout onto the actual backbuffer.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp,
                DepthStencilState.Default, RasterizerState.CullNone, null,
                ResolutionHelper.getTransformationMatrix());

            // black background
            spriteBatch.Draw(game.Empty, new Rectangle(0, 0, 1280, 720), Color.Black);

            // bg
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    // A 3x3 grid offset by -1..1 tiles from BGPosition covers the screen for every
                    // wrapped offset: with X in 0..1012 the tiles span X-1012 to X+2024, which
                    // always includes 0..1280. The 128 grey tint darkens the art.
                    spriteBatch.Draw(backgroundTexture, new Rectangle((int)BGPosition.X + i * 253 * 4, (int)BGPosition.Y + j * 168 * 4, 253 * 4, 168 * 4), new Color(128, 128, 128));
                }
            }

            // draw options menu
            // title top
            spriteBatch.Draw(optionsMenuTexture, new Vector2(63, 15) * 4, new Rectangle(0, 1020, 196, 24), Color.White,
                0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
            // option 1
            spriteBatch.Draw(optionsMenuTexture, new Vector2(30, 63) * 4, new Rectangle(0, 1044, 162, 14), Color.White,
                0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
            // option 2
            spriteBatch.Draw(optionsMenuTexture, new Vector2(30, 79) * 4, new Rectangle(0, 1072, 162, 14), Color.White,
                0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
            // option 3
            spriteBatch.Draw(optionsMenuTexture, new Vector2(30, 95) * 4, new Rectangle(0, 1100, 162, 36), Color.White,
                0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
            // option 4
            spriteBatch.Draw(optionsMenuTexture, new Vector2(62, 133) * 4, new Rectangle(32, 1136, 130, 14), Color.White,
                0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);

            // cursor
            switch (ItemSelected)
            {
                case 0:
                    // Each highlighted row uses the same size and position as its normal graphic,
                    // taken 162 pixels further right in the sheet.
                    spriteBatch.Draw(optionsMenuTexture, new Vector2(30, 63) * 4, new Rectangle(162, 1044, 162, 14), Color.White,
                        0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                    break;
                case 1:
                    spriteBatch.Draw(optionsMenuTexture, new Vector2(30, 79) * 4, new Rectangle(162, 1072, 162, 14), Color.White,
                        0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                    break;
                case 2:
                    spriteBatch.Draw(optionsMenuTexture, new Vector2(30, 95) * 4, new Rectangle(162, 1100, 162, 36), Color.White,
                        0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                    break;
                case 3:
                    spriteBatch.Draw(optionsMenuTexture, new Vector2(62, 133) * 4, new Rectangle(194, 1136, 130, 14), Color.White,
                        0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                    break;
            }

            // reticle color slider
            for (int i = 1; i <= 1; i++)
            {
                // The loop runs once (i = 1), placing the slider frame at (191, 78) * 4, level
                // with the reticle row.
                spriteBatch.Draw(optionsMenuTexture, new Vector2(191, 62 + 16 * i) * 4, new Rectangle(400, 414, 86, 16), Color.White,
                    0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
            }

            // Fill bar inside the slider, 16 pixels per colour step, e.g. colour 10 is 160 wide
            // and colour 20 is 320.
            spriteBatch.Draw(game.Empty, new Rectangle(776, 324,
                Game1.CurrentData.ReticleColour * 16, 40), new Color(239, 24, 222));

            // controlling player text 1 and 4
            if (Game1.ControllingPlayer == PlayerIndex.One)
            {
                // The origin (20, 7) is the centre of the 40x14 source, so the label is centred on
                // (936, 452) at scale 4.
                spriteBatch.Draw(optionsMenuTexture, new Vector2(234, 113) * 4, new Rectangle(201, 632, 40, 14), 
                    Color.White, 0f, new Vector2(20,7), 4f, SpriteEffects.None, 0f);
            }
            else
            {
                spriteBatch.Draw(optionsMenuTexture, new Vector2(234, 113) * 4, new Rectangle(147, 632, 40, 14), 
                    Color.White, 0f, new Vector2(20, 7), 4f, SpriteEffects.None, 0f);
            }

            // The menu art is missing, so the items are named in text over their places.
            string[] items = { "KEY CONFIG", "RETICLE COLOUR", "CONTROLLING PLAYER  " + Game1.ControllingPlayer.ToString().ToUpper(), "BACK" };
            // Label baselines derived from each row's top times 4 plus an offset; the third row is
            // 36 units tall, so it gets a larger offset (95*4+72 = 452).
            float[] itemY = { 63 * 4 + 28, 79 * 4 + 28, 95 * 4 + 72, 133 * 4 + 28 };
            for (int i = 0; i < items.Length; i++)
            {
                // The text for row 2 includes the upper-cased enum name, such as "CONTROLLING
                // PLAYER  ONE", and the selected row is drawn yellow.
                game.DrawStringCentered(items[i], new Vector2(444, itemY[i]), i == ItemSelected ? Color.Yellow : Color.Gray);
            }

            // The batch ends before base.mainDraw, so the base state's drawing is not part of this
            // batch.
            spriteBatch.End();
            base.mainDraw(spriteBatch);
        }
    }
}
