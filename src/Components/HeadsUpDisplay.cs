/*
 * Draws the 2D overlay. It shows the difficulty label with stars, the remaining ships, the score
 * and high score built from per-digit textures, and a game-over splash with a pulsing prompt. The
 * high score is loaded from HiScore.xml at start. Update rewrites the file when the game ends with
 * a better score.
 */
using System.Xml.Serialization;
using System;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;
using System.IO;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    class HeadsUpDisplay : Component
    {
        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        [ServiceDependency]
        public IGameState GameState { private get; set; }

        /// <summary>
        /// Pixel width of each digit image, used to advance the cursor when drawing numbers.
        /// </summary>
        private struct NumberDescriptor
        {
            public int Width;
            public int TextureId;
        }

        private int star;
        private int ship;
        private int rank;
        private int lives;
        private int score;
        private int pressSpace;
        private int splash;
        private int hi;
        private NumberDescriptor[] numbers;

        private TimeSpan accumulator;
        /// <summary>
        /// Reads and writes HiScore objects from HiScore.xml.
        /// </summary>
        private readonly XmlSerializer serializer = new XmlSerializer(typeof (HiScore));
        private HiScore hiScore;


        public HeadsUpDisplay(ComponentFramework.ICore core)
            : base(core)
        {
        }

        public override void Initialize()
        {
            // Read/write file "HiScore.xml"
            if (File.Exists("HiScore.xml"))
            {
                using (var reader = new StreamReader("HiScore.xml"))
                    hiScore = serializer.Deserialize(reader) as HiScore;
            }
            else
            {
                hiScore = new HiScore();
            }
            star = TextureFactory.LoadTexture("Star.dds");
            ship = TextureFactory.LoadTexture("Ship.dds");
            rank = TextureFactory.LoadTexture("Rank.dds");
            lives = TextureFactory.LoadTexture("Ships.dds");
            score = TextureFactory.LoadTexture("Score.dds");
            pressSpace = TextureFactory.LoadTexture("PressSpace.dds");
            splash = TextureFactory.LoadTexture("Splash.dds");
            hi = TextureFactory.LoadTexture("Hi.dds");
            numbers = new NumberDescriptor[10];
            for (int i = 0; i <= 9; i++)
            {
                // The digit is loaded from the file named after it, for example 7.dds. The switch
                // then gives it a width, and '1' is much narrower than the others.
                numbers[i] = new NumberDescriptor {TextureId = TextureFactory.LoadTexture(i + ".dds")};
                switch (i)
                {
                    case 0:
                    case 4:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        numbers[i].Width = 13;
                        break;

                    case 2:
                    case 5:
                        numbers[i].Width = 12;
                        break;

                    case 3:
                        numbers[i].Width = 15;
                        break;

                    case 1:
                        numbers[i].Width = 3;
                        break;
                }
            }
        }

        public override void Update(TimeSpan elapsedTime)
        {
            // Pulse phase for the press-space prompt, kept within 2π seconds.
            accumulator += elapsedTime;
            if (accumulator.TotalSeconds > Math.PI * 2)
                accumulator -= TimeSpan.FromSeconds(Math.PI*2);

            // After saving, hiScore.Score equals the player's score, so the file is not rewritten
            // on later frames unless a new game beats it.
            if (PlayerState.Lives == 0 && PlayerState.Score > hiScore.Score)
            {
                hiScore.Score = PlayerState.Score;
                using (var writer = new StreamWriter("HiScore.xml"))
                    serializer.Serialize(writer, hiScore);
            }
        }

        public override void Draw()
        {
            Screen2DImmediate.Action_Begin2D();
            {
                int xIndex = 5;
                int yIndex = 5;

                // Texture rectangles are inclusive, which is why each right and bottom edge
                // subtracts 1.
                Screen2DImmediate.Draw_Texture(rank, xIndex, yIndex, xIndex + 181 - 1, yIndex + 28 - 1,
                                               Globals.RGBA(0.25f, 1, 0.25f, 1));
                xIndex += 185;

                const float r = 1;
                const float g = 0.992f;
                const float b = 0.49f;
                // One star per difficulty step plus one. Each star is 19 px wide with a 4 px gap,
                // hence +23.
                for (int i = 1; i <= (int)GameState.Difficulty + 1; i++)
                {
                    Screen2DImmediate.Draw_Texture(star, xIndex, yIndex, xIndex + 19 - 1, yIndex + 27 - 1,
                                                   Globals.RGBA(r, g, b, 1));
                    xIndex += 23;
                }

                int width = Core.Engine.GetViewport().GetWidth();
                xIndex = width;

                // Ships fill leftward from the right edge. With width 800 and 3 lives they start
                // at 771, 742 and 713.
                for (int i = 0; i < PlayerState.Lives; i++)
                {
                    xIndex -= 29;
                    Screen2DImmediate.Draw_Texture(ship, xIndex, yIndex + 5, xIndex + 24 - 1, yIndex + 21 - 1 + 5,
                                                   Globals.RGBA(1, 0.992f, 0.49f, 1));
                }

                // The lives label sits left of the last ship; in that example it starts at 641.
                xIndex -= 72;

                Screen2DImmediate.Draw_Texture(lives, xIndex, yIndex, xIndex + 67 - 1, yIndex + 28 - 1,
                                               Globals.RGBA(0.25f, 1, 0.25f, 1));

                int height = Core.Engine.GetViewport().GetHeight();

                yIndex = height - 5;
                xIndex = 5;

                Screen2DImmediate.Draw_Texture(score, xIndex, yIndex - 25 - 1, xIndex + 67 - 1, yIndex,
                                               Globals.RGBA(0.25f, 1, 0.25f, 1));

                xIndex += 71;

                // Draws the score one character at a time using the digit textures.
                foreach (var c in PlayerState.Score.ToString())
                {
                    var n = int.Parse(c.ToString());
                    Screen2DImmediate.Draw_Texture(numbers[n].TextureId, xIndex, yIndex - 24 - 1,
                                                   xIndex + numbers[n].Width, yIndex, Globals.RGBA(1, 0.992f, 0.49f, 1));
                    // Advance by digit width plus a 2 px gap. The score 120 moves the cursor 5 +
                    // 14 + 15 = 34 px.
                    xIndex += numbers[n].Width + 2;
                }

                xIndex += 20;

                Screen2DImmediate.Draw_Texture(hi, xIndex, yIndex - 28 - 1, xIndex + 31 - 1, yIndex,
                                               Globals.RGBA(0.25f, 1, 0.25f, 1));

                xIndex += 35;

                foreach (var c in hiScore.Score.ToString())
                {
                    var n = int.Parse(c.ToString());
                    Screen2DImmediate.Draw_Texture(numbers[n].TextureId, xIndex, yIndex - 24 - 1,
                                                   xIndex + numbers[n].Width, yIndex, Globals.RGBA(1, 0.992f, 0.49f, 1));
                    xIndex += numbers[n].Width + 2;
                }

                if (PlayerState.Lives == 0)
                {
                    // 118 is half of the 237 px splash width, which centres it horizontally.
                    xIndex = width / 2 - 118;
                    yIndex = height / 2 - 83 - 25;
                    Screen2DImmediate.Draw_Texture(splash, xIndex, yIndex, xIndex + 237 - 1,
                                                   yIndex + 138 - 1,
                                                   Globals.RGBA(0.25f, 1, 0.25f, 1));

                    xIndex = width / 2 - 79;
                    // 158 px below the splash top, which is 20 px under its 138 px height. The
                    // alpha cos(4t)/2 + 0.5 pulses between 0 and 1.
                    yIndex += 158;
                    Screen2DImmediate.Draw_Texture(pressSpace, xIndex, yIndex, xIndex + 158 - 1, yIndex + 28 - 1,
                                                   Globals.RGBA(0.25f, 1, 0.25f, (float)Math.Cos(accumulator.TotalSeconds * 4) / 2 + 0.5f));
                }
            }
            Screen2DImmediate.Action_End2D();
        }
    }
}
