/*
 * Runs the game on MonoGame: it sets up the window, audio and saved settings, then switches each
 * frame between a menu and live play. Game objects live in a fixed 1920x1080 virtual space, and
 * every draw call goes through DrawTexture or DrawString, which map it onto the real window
 * through screen_scale and screenOffset. Update sends input to the menu, or handles pausing and
 * updates every world list, the waves and the HUD. Draw tiles the background, draws the menu or
 * the world layers in a fixed order, and then draws a mouse or gamepad cursor. The world lists
 * stay null until StartNewGame runs, so every use of them sits behind the in_menu check.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PelveVio.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using PelveVio.Classes.Menu;

namespace PelveVio
{
	public class ShootGame : Game
	{
		public GraphicsDeviceManager graphics;
		public SpriteBatch spriteBatch;

		// Music
		public SoundEffectInstance music;
		public SoundEffectInstance menu_music;

		/**
		===================
		* Game Objects: *
		(variables that represent objects in game)
		===================
		**/
		public Player player;
		/// <summary>
		/// Rebuilt by StartNewGame. Update walks these lists from the end, so removing the current
		/// entry during its own Update does not shift any entry still waiting to be visited.
		/// </summary>
		public List<Projectile> projectiles;
		public List<Particle> particles;
		public List<Foe> foes;
		public List<Meteor> meteors;
		public List<Item> items;
		private HUD hud; // score number & player health
		public Waves waves; // spawns foes
		public DifficultyEnum difficulty;
		private Menu menu;

		/// <summary>
		/// Picks which branch Update and Draw take: the menu, or the world objects.
		/// </summary>
		private bool in_menu;
		public bool paused;
		/// <summary>
		/// Holds the pause input from the previous frame, so a held key toggles the pause only
		/// once.
		/// </summary>
		private bool was_pause_down;
		/// <summary>
		/// Holds the game-over state from the previous frame, so the score is saved only on the
		/// frame the player becomes gone.
		/// </summary>
		private bool was_player_gone;
		
		// resolution garbage
		private int target_x = 1920;
		/// <summary>
		/// Size of the virtual screen that all game positions use; ResizeScreen scales it to fit
		/// the real window.
		/// </summary>
		private int target_y = 1080;
		public Vector2 screenOffset = Vector2.Zero;
		public float screen_scale = 1f;
		/// <summary>
		/// The starting value is replaced, because Initialize calls ChangeDifficulty.
		/// </summary>
		private TexNum background_tex = TexNum.DARKPURPLE_BACKGROUND;

		public ShootGame()
		{
			graphics = new GraphicsDeviceManager(this);
			graphics.SynchronizeWithVerticalRetrace = true;

			Content.RootDirectory = "Content";
			IsFixedTimeStep = true;
			Window.Title = "Those Spacecrafts";
			Window.AllowUserResizing = true;
			// Passes false so a user resize keeps the current back buffer size; ResizeScreen still
			// recomputes the scale and offset.
			Window.ClientSizeChanged += (object sender, EventArgs e) =>
			{
				ResizeScreen(Window.ClientBounds.Width, Window.ClientBounds.Height, false);
			};

		}

		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// This is where it can query for any required services and load any non-graphic
		/// related content.  Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize()
		{
			// Game.Initialize calls LoadContent, so the sounds exist before the GetSound calls
			// below.
			base.Initialize();
			ChangeDifficulty(SaveGame.g.difficulty);
			music = Sounds.GetSound(SndNum.MUSIC).CreateInstance();
			menu_music = Sounds.GetSound(SndNum.MENU_MUSIC).CreateInstance();
			// Needs both music instances already created, because OpenMainMenu stops music and
			// plays menu_music.
			OpenMainMenu();
			
			switch(SaveGame.g.window_mode)
			{
				case WindowModeEnum.FULLSCREEN:
				{
					// Sizes the back buffer to the desktop mode before switching to fullscreen.
					int x = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
				int y = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
				ResizeScreen(x, y, true);
				graphics.ToggleFullScreen();
					break;
				}
				case WindowModeEnum.WINDOWED:
				{
				ResizeScreen(SaveGame.g.res_x, SaveGame.g.res_y, true);
					break;
				}
				// Borderless mode fills the desktop with a window that has no frame, placed at the
				// origin.
				case WindowModeEnum.BORDERLESS_FULLSCREEN:
				{
					int x = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
					int y = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
					ResizeScreen(x, y, true);
					Window.IsBorderless = true;
					Window.Position = Point.Zero;
					graphics.ApplyChanges();
					break;
				}
			}
		}

		/// <summary>
		/// LoadContent will be called once per game and is the place to load
		/// all of your content.
		/// </summary>
		protected override void LoadContent()
		{
			// Create a new SpriteBatch, which can be used to draw textures.
			spriteBatch = new SpriteBatch(GraphicsDevice);
			Textures.LoadTextures(Content);
			Sounds.LoadSounds(Content);
			Fonts.LoadFonts(Content);
		}

		/// <summary>
		/// Resets all world state, so calling this again starts a fresh run. It also clears the
		/// menu elements and swaps the menu music for the game music.
		/// </summary>
		public void StartNewGame()
		{
			in_menu = false;
			menu.menu_elements.Clear();
			player = new Player(this);
			projectiles = new List<Projectile>();
			particles = new List<Particle>();
			foes = new List<Foe>();
			meteors = new List<Meteor>();
			items = new List<Item>();
			hud = new HUD(this);
			waves = new Waves(this);

			Console.WriteLine("Starting Game");
			menu_music.Stop();

			music.IsLooped = true;
			music.Volume = SaveGame.g.music_volume;
			music.Play();
			paused = false;
		}

		public void OpenMainMenu()
		{
			in_menu = true;
			music.Stop();
			menu_music.IsLooped = true;
			menu_music.Volume = SaveGame.g.music_volume;
			menu_music.Play();
			// A new Menu is built on each call, so no page state carries over from a previous
			// visit.
			menu = new Menu(this);
			menu.LoadPage(PageEnum.MAIN);
		}

		public void ChangeDifficulty(DifficultyEnum diff)
		{
			difficulty = diff;
			switch (difficulty)
			{
				case DifficultyEnum.EASY:
					background_tex = TexNum.PURPLE_BACKGROUND;
					break;
				case DifficultyEnum.NORMAL:
					background_tex = TexNum.BLUE_BACKGROUND;
					break;
				case DifficultyEnum.HARD:
					background_tex = TexNum.DARKPURPLE_BACKGROUND;
					break;
			}
		}

		/// <summary>
		/// UnloadContent will be called once per game and is the place to unload all content.
		/// </summary>
		protected override void UnloadContent()
		{ }

		/// <summary>
		/// Allows the game to run logic such as updating the world,
		/// checking for collisions, gathering input and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			if (in_menu)
			{
				menu.Update();
				return;
			}
			// Escape, or Start or BigButton on gamepad one, counts as the pause input.
			bool pause_down = Keyboard.GetState().IsKeyDown(Keys.Escape);
			var cap = GamePad.GetCapabilities(PlayerIndex.One);
			if (cap.IsConnected)
			{
				var state = GamePad.GetState(PlayerIndex.One);
				if (state.IsButtonDown(Buttons.Start))
					pause_down = true;
				if (state.IsButtonDown(Buttons.BigButton))
					pause_down = true;
			}
			// Toggles only on the frame the input goes down. For example, holding Escape for 30
			// frames flips the pause once, and pausing also saves the game.
			if (pause_down && pause_down != was_pause_down)
			{
				paused = !paused;
				if (paused)
					SaveGame.SaveTheGame();
			}
			was_pause_down = pause_down;
			if (!paused)
			{
				// check game over:
				if (!was_player_gone && player.IsGone()) // game over update
				{
					// The score and save are written only once, on the frame IsGone changes from
					// false to true.
					SaveGame.SaveScore(waves.score);
					SaveGame.SaveTheGame();
				}
				was_player_gone = player.IsGone();

				// The update order is projectiles, player, foes, meteors, items, particles, then
				// waves.
				for (int i = projectiles.Count - 1; i >= 0; --i)
					projectiles.ElementAt(i).Update();
				player.Update();
				for (int i = foes.Count - 1; i >= 0; --i)
					foes.ElementAt(i).Update();
				for (int i = meteors.Count - 1; i >= 0; --i)
					meteors.ElementAt(i).Update();
				for (int i = items.Count - 1; i >= 0; --i)
					items.ElementAt(i).Update();
				for(int i = particles.Count - 1; i >= 0; --i)
					particles.ElementAt(i).Update();
				waves.Update();
			}
			// Runs even while paused.
			hud.Update(); // could be updated on pause...
		}

		/// <summary>
		/// This is called when the game should draw itself.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Draw(GameTime gameTime)
		{
			// EASY and HARD get their own clear colours; every other difficulty uses the dark
			// blue.
			switch(difficulty)
			{
				case DifficultyEnum.EASY:
					GraphicsDevice.Clear(new Color(37, 25, 42));
					break;
				case DifficultyEnum.HARD:
					GraphicsDevice.Clear(new Color(34, 8, 10));
					break;
				default:
					GraphicsDevice.Clear(new Color(1, 14, 38));
					break;
			}
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

			// Background:
			int bgWidth = Textures.GetTexture(background_tex).Width;
			int bgHeight = Textures.GetTexture(background_tex).Height;
			// Adds one extra tile so that a partial tile still covers the edge. For example, a
			// 512-wide texture gives 1920/512+1 = 4 columns.
			int numWidth = target_x / bgWidth + 1;
			int numHeight = target_y / bgHeight + 1;
			// Tiles are mirrored in a pattern. (0,0), (2,1) and (1,2) are drawn as is; (1,1) is
			// flipped horizontally; the rest, such as (1,0), are flipped vertically.
			for (int i = 0; i < numWidth; ++i)
				for (int j = 0; j < numHeight; ++j)
					DrawTexture(background_tex, new Vector2(i * bgWidth, j * bgHeight), Color.White, 0, new Vector2(0, 0), 1,
						i == j * 2 || i * 2 == j ? SpriteEffects.None : i == j ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

			if (in_menu)
				menu.Draw();
			else
			{
				// Particles with drawn_before set are drawn behind everything else; the rest are
				// drawn in front of the player at 320.
				for (int i = 0; i < particles.Count; ++i)
				{
					if (particles[i].drawn_before)
						particles[i].Draw(); // particles drawn in background
				}
				foreach (Item item in items)
					item.Draw();
				foreach (Meteor meteor in meteors)
					meteor.Draw();

				for (int i = 0; i < projectiles.Count; ++i)
					projectiles[i].Draw();
				for (int i = 0; i < foes.Count; ++i)
					foes[i].Draw();
				player.Draw();

				for (int i = 0; i < particles.Count; ++i)
				{
					if (!particles[i].drawn_before)
						particles[i].Draw(); // particles drawn in forground
				}
				hud.Draw();
			}
			// Uses the mouse cursor at the raw window position, without the virtual-space mapping,
			// whenever the game is not taking gamepad aim input from a live player.
			if (in_menu || paused || player == null || player.IsGone() || !player.controllerInput)
			{
				spriteBatch.Draw(Textures.GetTexture(TexNum.CURSOR),
				new Vector2(Mouse.GetState().Position.X, Mouse.GetState().Position.Y),
				null, Color.White, 0,
				new Vector2(Textures.GetTexture(TexNum.CURSOR).Width / 2f, Textures.GetTexture(TexNum.CURSOR).Height / 2f),
				1, SpriteEffects.None, 0);
			}
			else
			{
				// The aim cursor sits 250 virtual units from the player along the stick direction.
				// With a stick length of 0.5, both the alpha and the scale are 0.65. With a length
				// of 0.2, the alpha is 0.26 and the scale is held at its minimum of 0.3.
				float length = player.controllerAxis.Length();
				spriteBatch.Draw(Textures.GetTexture(TexNum.CURSOR),
				(player.controllerAxis * 250 + new Vector2(player.pos_x, player.pos_y)) * screen_scale + screenOffset,
				null, Color.White * Clamp(length * 1.3f, 0f, 1f), 0,
				new Vector2(Textures.GetTexture(TexNum.CURSOR).Width / 2f, Textures.GetTexture(TexNum.CURSOR).Height / 2f),
				Clamp(length * 1.3f, 0.3f, 1f), SpriteEffects.None, 0);
			}

			spriteBatch.End();
			base.Draw(gameTime);
		}

		/// <summary>
		/// Returns min below the range, max above it, and the input value otherwise.
		/// </summary>
		static float Clamp(float self, float min, float max)
		{
			if (self < min) return min;
			if (self > max) return max;
			return self;
		}
		
		/** Resolution Whatever **/

		public void ResizeScreen(int x, int y, bool applyBackBuffer = false)
		{
			// Fits the virtual screen inside the window by the smaller axis ratio. For example, at
			// 1280x1024 the x ratio is 0.667 and the y ratio is 0.948, so the scale is 0.667. The
			// content is then 720 tall and is centred with an offset of 152 at the top.
			float x_scale = ((float)x) / target_x;
			float y_scale = ((float)y) / target_y;
			screen_scale = x_scale < y_scale ? x_scale : y_scale;
			if (applyBackBuffer)
			{
				graphics.PreferredBackBufferWidth = x;
				graphics.PreferredBackBufferHeight = y;
			}
			// The axis with the spare room gets half of that room as its offset, which centres the
			// content with bars on both sides.
			if (x_scale > y_scale)
				screenOffset = new Vector2((x - target_x * screen_scale), 0.0f) * 0.5f;
			else // window too tall O_O
				screenOffset = new Vector2(0.0f, y - target_y * screen_scale) * 0.5f;
			graphics.ApplyChanges();
		}

		/// <summary>
		/// Centres the texture on the position and scales both the position and the size into
		/// window space. Because the batch at 288 uses Immediate mode, sprites appear in call order
		/// and the layer depth of 1 does not reorder them.
		/// </summary>
		public void DrawTexture(TexNum texture, Vector2 position, float rotation, float scale)
		{
			Texture2D tex = Textures.GetTexture(texture);
			spriteBatch.Draw(tex,
				new Vector2(position.X * screen_scale, position.Y * screen_scale) + screenOffset,
				null, Color.White, rotation, new Vector2(tex.Width / 2f, tex.Height / 2f), scale * screen_scale, SpriteEffects.None, 1);
		}

		public void DrawTexture(TexNum texture, Vector2 position, Color color, float rotation, float scale)
		{
			Texture2D tex = Textures.GetTexture(texture);
			spriteBatch.Draw(tex,
				new Vector2(position.X * screen_scale, position.Y * screen_scale) + screenOffset,
				null, color, rotation, new Vector2(tex.Width / 2f, tex.Height / 2f), scale * screen_scale, SpriteEffects.None, 1);
		}

		/// <summary>
		/// The caller sets the origin in texture pixels, for example (0,0) for the top-left
		/// anchoring the background tiles use.
		/// </summary>
		public void DrawTexture(TexNum texture, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects)
		{
			Texture2D tex = Textures.GetTexture(texture);
			spriteBatch.Draw(tex, new Vector2(position.X * screen_scale, position.Y * screen_scale) + screenOffset, null, color, rotation, origin, scale * screen_scale, effects, 1);
		}

		public void DrawTexture(TexNum texture, Vector2 position, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects = SpriteEffects.None)
		{
			Texture2D tex = Textures.GetTexture(texture);
			spriteBatch.Draw(tex, new Vector2(position.X * screen_scale, position.Y * screen_scale) + screenOffset, null, color, rotation, origin, scale * screen_scale, effects, 1);
		}
		/// <summary>
		/// Draws only sourceRectangle from the texture, using the same position and scale mapping.
		/// </summary>
		public void DrawTexture(TexNum texture, Vector2 position, Rectangle sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects)
		{
			Texture2D tex = Textures.GetTexture(texture);
			spriteBatch.Draw(tex, new Vector2(position.X * screen_scale, position.Y * screen_scale) + screenOffset, sourceRectangle, color, rotation, origin, scale * screen_scale, effects, 1);
		}
		/// <summary>
		/// Text gets the same virtual-to-window mapping as textures, so it stays aligned with the
		/// sprites at any window size.
		/// </summary>
		public void DrawString(FontNum font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects = SpriteEffects.None)
		{
			spriteBatch.DrawString(Fonts.GetFont(font), text, new Vector2(position.X * screen_scale, position.Y * screen_scale) + screenOffset, color, rotation, origin, scale * screen_scale, effects, 1);
		}
	}
}
