/*
 * Runs the title screen as a live diving scene and offers the menu choices that lead into the
 * game. Initialize reads named shapes from the XAML (Landscape0.., Spinner0..) plus fixed pixel
 * positions, converts them to simulation units, and collects them into one DiverLevelState that
 * SetState hands to the base level before base.Initialize runs. When the page loads, a player who
 * has not played before gets a chain of two message boxes, and one answer jumps straight into
 * level 0 of level set 0. The Play, HowToPlay and Playground handlers each initialize LevelManager
 * with set 1, 0 or 2 and fade to a LevelSelector for that set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame2.IO;
using FarseerGames.DiverGame2.GameObjects;
using FarseerGames.DiverGame2.UI;
using MessageBox = FarseerGames.DiverGame2.UI.MessageBox;


namespace FarseerGames.DiverGame2.Levels
{
    public partial class DiverLandingLevel : DiverLevel
    {
        /// <summary>
        /// Filled step by step by the Set* helpers during Initialize and passed whole to SetState.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();        
        /// <summary>
        /// Counts clicks on txtCreatedBy for the lifetime of this level object; nothing in this
        /// class resets it.
        /// </summary>
        private int cheatClickCount = 0;
        /// <summary>
        /// One guard per menu button, so a second click during the fade transition cannot start
        /// another LevelManager.Initialize and screen activation; Activate clears them all.
        /// </summary>
        private bool playClicked;
        private bool howToPlayClicked;
        private bool playgroundClicked;
        Path spinnerPath;
        Canvas spinner;
        Path landscapePath;
        double originalScale;
                
        public DiverLandingLevel()
        {
            InitializeComponent();
            // The lower-case layoutRoot is the field that SetSpinners searches with FindName; it
            // must be set here, before Initialize runs.
            layoutRoot = LayoutRoot;
            IsNavigationEnabled = false;
            this.Loaded += new RoutedEventHandler(DiverLandingLevel_Loaded);
        }

        void DiverLandingLevel_Loaded(object sender, RoutedEventArgs e)
        {
            // The prompt is shown only while the saved HasPlayedBefore flag is false.
            if (!GameState.Instance.HasPlayedBefore)
            {
                MessageBox messageBox = new MessageBox();
                messageBox.Closed += new EventHandler(playedBeforeMessageBox_Closed);
                messageBox.Show("Hello Diver, " + Environment.NewLine + Environment.NewLine + "Have you played this game before?", "No", "Yes", DialogStyle.Modal, TextAlignment.Left, 15, 500, 250);
            }
        }

        private void playedBeforeMessageBox_Closed(object sender, EventArgs e)
        {
            // Whatever the player answers, the flag is set and saved first, so the question never
            // comes back on a later load.
            GameState.Instance.HasPlayedBefore = true;
            GameState.Save();
            MessageBox messageBox = sender as MessageBox;
            // Only the No answer leads on to the tutorial offer; any other result ends the chain
            // here.
            if (messageBox.DialogResult == MessageBox.YesNoDialogResult.No)
            {
                MessageBox tutorialOkMessageBox = new MessageBox();
                tutorialOkMessageBox.Closed += new EventHandler(tutorialOkMessageBox_Closed);
                tutorialOkMessageBox.Show("Ok, then let's learn how to jump off cliffs so you don't break your neck!" + Environment.NewLine+Environment.NewLine+"Note: Diving is a skill with a slight learning curve so stick with it or you'll miss out on all the back-breaking fun!", "Ok", "No Thanks", DialogStyle.Modal, TextAlignment.Left, 15, 500, 250);
            }            
        }
       
        private void tutorialOkMessageBox_Closed(object sender, EventArgs e)
        {
            MessageBox messageBox = sender as MessageBox;
            // On the result No, level set 0 is initialized and its first level is loaded directly,
            // without going through a LevelSelector screen.
            if (messageBox.DialogResult == MessageBox.YesNoDialogResult.No)
            {
                LevelManager.Instance.Initialize(GameState.Instance.LevelSets[0]);
                LevelManager.Instance.LoadLevel(0);                 
            }            
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = System.Windows.Visibility.Collapsed;
            // The start position is given in pixels and converted, so 249, 246 is the diver's drop
            // point in layout coordinates.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(249f, 246f);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = false;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.IsScoringEnabled = false;
            // The wave generator range and step are written in pixels as ±8 and 2 before
            // conversion to simulation units.
            diverLevelState.WaveGeneratorMax = ConvertUnits.ToSimUnits(8f);
            diverLevelState.WaveGeneratorMin = ConvertUnits.ToSimUnits(-8f);
            diverLevelState.WaveGeneratorStep = ConvertUnits.ToSimUnits(2f);
            // Each helper only writes its part into diverLevelState, so all of them have to run
            // before SetState receives the finished object.
            SetLandscape();
            SetSpringBoards();
            SetBuoys();
            SetDiver();
            SetSpinners();            
            SetState(diverLevelState);
            // The high ZIndex keeps this text above the scene's shapes, so it stays visible and
            // its click handler keeps receiving mouse input.
            txtCreatedBy.SetValue(Canvas.ZIndexProperty, 5000);
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();            
            String[] parts = asm.FullName.Split(new char[] { ',' });
            String version = parts[1];
            
            base.Initialize();
        }

        private void SetSpringBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }       

        private void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();
            // The anchors sit 40 pixels below their buoys (620 against 580) and 10 pixels to the
            // right.
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(510f, 620f);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(500f, 580f);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(410f, 620f);
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(400f, 580f);
            diverLevelState.BuoysState = buoysState;
        }

        private void SetDiver()
        {
            DiverState diverState = new DiverState();
            diverState.IsFootAnchored = false;
            diverLevelState.DiverState = diverState;
        }

        /// <summary>
        /// Visits canvases named Spinner0, Spinner1, and so on, stopping at the first index that
        /// FindName cannot resolve; with no Spinner0, SpinnerSystemState is never assigned.
        /// </summary>
        private void SetSpinners()
        {
            SpinnerSystemState spinnerSystemState = new SpinnerSystemState();
            int spinnerIndex = 0;
            
            int numSpinners = 0;
            

            spinner = (Canvas)layoutRoot.FindName("Spinner" + spinnerIndex);
            while (spinner != null)
            {
                double spinnerLeft = Canvas.GetLeft(spinner);
                double spinnerTop = Canvas.GetTop(spinner);
                // The hub is the centre of the canvas: for example, Left 100 and Width 40 give a
                // centre X of 120 pixels before conversion.
                double spinnerCenterX = spinnerLeft + spinner.Width / 2;
                double spinnerCenterY = spinnerTop + spinner.Height / 2;

                SpinnerState spinnerState = new SpinnerState();
                spinnerState.HubPosition = new Vector2(ConvertUnits.ToSimUnits(spinnerCenterX), ConvertUnits.ToSimUnits(spinnerCenterY));

                foreach (UIElement element in spinner.Children)
                {
                    if (element is Path)
                    {
                        // Only named Paths count as spinner blade outlines, while unnamed Paths
                        // inside the canvas are ignored.
                        if (((Path)element).Name.Length > 0)
                        {
                            spinnerPath = (Path)element;

                            // The spinner canvas's top-left corner is passed along with the path,
                            // since the path's own geometry is drawn relative to that canvas.
                            Vertices spinnerVertices = FarseerGames.FarseerGame.PhysicsSystem.EntityFactory.GetVerticesFromPath(spinnerPath, new Point(spinnerLeft, spinnerTop));
                            spinnerState.VerticesList.Add(spinnerVertices);
                            spinnerState.PathList.Add(spinnerPath);
                            // The XAML outline is hidden once captured; the Path itself is also
                            // kept in PathList beside its vertices.
                            spinnerPath.Visibility = Visibility.Collapsed;
                            numSpinners++;

                        }



                    }
                    // A SpinnerDef child supplies friction, restitution, rotation speed and damage
                    // settings; if none is present, the SpinnerState keeps its defaults.
                    if (element is SpinnerDef)
                    {
                        SpinnerDef spinnerDef = (SpinnerDef)element;
                        spinnerState.FrictionCoeficient = (float)spinnerDef.FrictionCoeficient;
                        spinnerState.RestitutionCoeficient = (float)spinnerDef.RestitutionCoeficient;
                        spinnerState.RotationSpeed = (float)spinnerDef.RotationSpeed;
                        spinnerState.IsDamaging = spinnerDef.IsDamaging;
                        spinnerDef.Visibility = Visibility.Collapsed;

                    }
                }

            // The system state is reassigned on every pass, so it always points at the same
            // collection as it grows.
            spinnerSystemState.Add(spinnerState);
            diverLevelState.SpinnerSystemState = spinnerSystemState;

            spinnerIndex++;
            spinner = (Canvas)layoutRoot.FindName("Spinner" + spinnerIndex);

            }                                
        }        

        public override void Activate()
        {
            playClicked = false;
            howToPlayClicked = false;
            playgroundClicked = false;
            base.Activate();
            // The overlays are hidden after base.Activate so that this screen's own layout is what
            // shows.
            Page.Instance.MainMenu.Visibility = System.Windows.Visibility.Collapsed;
            Page.Instance.SelectADive.Visibility = System.Windows.Visibility.Collapsed;
            Page.Instance.QuickTips.Visibility = System.Windows.Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        /// <summary>
        /// Walks Landscape0, Landscape1, and so on the same way as SetSpinners; only Landscape0 is
        /// marked as the start platform.
        /// </summary>
        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();

            int landscapeIndex = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + landscapeIndex);

            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                // Unlike spinner paths, landscape paths are converted with no offset, and they are
                // not hidden.
                landscapeState.LandscapeVertices = FarseerGames.FarseerGame.PhysicsSystem.EntityFactory.GetVerticesFromPath(landscapePath);
                if (landscapeIndex == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                diverLevelState.LandscapeSystemState = landscapeSystemState;

                landscapeIndex++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + landscapeIndex);
            }
        }

        /// <summary>
        /// Update, Draw and Deactivate only defer to the base level; they are the override points
        /// for per-frame logic on this screen.
        /// </summary>
        public override void Update(TimeSpan elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Draw(float interpolationFactor)
        {
            base.Draw(interpolationFactor);
        }

        private void Play_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (playClicked) return;
            playClicked = true;
            // Play uses level set 1; the same set index must be given to both LevelManager and the
            // selector so they agree on the set.
            LevelManager.Instance.Initialize(GameState.Instance.LevelSets[1]);
            LevelSelector levelSelector = new LevelSelector();
            levelSelector.CurrentLevelSetIndex = 1;
            Game.Instance.Activate(new Screen(levelSelector), Page.Instance.FadeTransition);             
        }

        private void Play_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each hover pair swaps the text between yellow and black; the black set on leave must
            // match the colour used in the XAML.
            Play.Foreground = new SolidColorBrush(Colors.Yellow);
        }

        private void Play_MouseLeave(object sender, MouseEventArgs e)
        {
            Play.Foreground = new SolidColorBrush(Colors.Black);
        }

        private void Play_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void HowToPlay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (howToPlayClicked) return;
            howToPlayClicked = true;            
            LevelManager.Instance.Initialize(GameState.Instance.LevelSets[0]);
            LevelSelector levelSelector = new LevelSelector();
            levelSelector.CurrentLevelSetIndex = 0;
            Game.Instance.Activate(new Screen(levelSelector), Page.Instance.FadeTransition);            
        }

        private void HowToPlay_MouseEnter(object sender, MouseEventArgs e)
        {
            HowToPlay.Foreground = new SolidColorBrush(Colors.Yellow);
        }

        private void HowToPlay_MouseLeave(object sender, MouseEventArgs e)
        {
            HowToPlay.Foreground = new SolidColorBrush(Colors.Black);
        }

        private void Playground_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (playgroundClicked) return;
            playgroundClicked = true;
            LevelManager.Instance.Initialize(GameState.Instance.LevelSets[2]);
            LevelSelector levelSelector = new LevelSelector();
            levelSelector.CurrentLevelSetIndex = 2;
            Game.Instance.Activate(new Screen(levelSelector), Page.Instance.FadeTransition);            
        }

        private void Playground_MouseEnter(object sender, MouseEventArgs e)
        {
            Playground.Foreground = new SolidColorBrush(Colors.Yellow);
        }

        private void Playground_MouseLeave(object sender, MouseEventArgs e)
        {
            Playground.Foreground = new SolidColorBrush(Colors.Black);
        }

        private void FullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Silverlight honours a full-screen request only from a user-initiated event such as
            // this click.
            Application.Current.Host.Content.IsFullScreen = true;            
        }

        private void MoreGames_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the page in a separate browser window named "blank", leaving the game page in
            // place.
            System.Windows.Browser.HtmlPage.Window.Navigate(new Uri("http://www.studio.example"), "blank");            
        }

        private void MoreGames_MouseEnter(object sender, MouseEventArgs e)
        {
            MoreGames.Foreground = new SolidColorBrush(Colors.Yellow);
        }

        private void MoreGames_MouseLeave(object sender, MouseEventArgs e)
        {
            MoreGames.Foreground = new SolidColorBrush(Colors.Black);          
        }

        private void txtCreatedBy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            cheatClickCount++;
            // From the tenth click on, every further click plays the Pain2 sound and sets
            // LevelManager's HighScoreThreshold to 0.
            if (cheatClickCount > 9)
            {
                Game.Instance.SoundPlayer.Play((int)SoundType.Pain2);                
                LevelManager.Instance.HighScoreThreshold = 0;
            }
        }


    }
}
