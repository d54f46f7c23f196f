/*
 * Hosts the viewport and drives everything once per rendered frame. Physics runs in fixed steps,
 * then the screen transition advances, then the current screen updates and draws, and the camera
 * pans it. A transition runs in three steps: the current screen fades out; an optional loading
 * screen is shown while the next screen waits a frame to be initialized; then the next screen
 * fades in and is activated. Requests that arrive during a transition are queued and replayed when
 * the fade-in ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerGame.SoundSystem;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame
{
    /// <summary>
    /// The game element the page hosts: owns the viewport, the screens and their transitions,
    /// the physics simulator, the sound player, the camera and the frame loop.
    /// </summary>
    public class Game : UserControl
    {
        #region private members
        private const double viewportWidth = 800;
        private const double viewportHeight = 600;

        /// <summary>
        /// FadingOut and FadingIn wait for the transition to report that it is done, while Loading
        /// lasts a single frame.
        /// </summary>
        private enum TransitionStep
        {
            None,
            FadingOut,
            Loading,
            FadingIn
        }

        private static Game instance;

        private Canvas layoutRoot;
        private TextBlock framerateText;
        private Screen currentScreen;
        private Screen nextScreen;
        private Screen loadingScreen;
        private FadeTransition transition;
        private TransitionStep step;
        /// <summary>
        /// Holds only the latest Activate request made during a transition; each new request
        /// replaces the previous one.
        /// </summary>
        private Action pendingActivation;
        /// <summary>
        /// Null until the first frame, when there is no previous time to subtract.
        /// </summary>
        private TimeSpan? lastRenderingTime;
        private TimeSpan framerateTime;
        private int frameCount;
        #endregion

        public static Game Instance
        {
            get
            {
                // Created on first use, but Initialize must still be called before anything uses
                // the properties.
                if (instance == null)
                {
                    instance = new Game();
                }
                return instance;
            }
        }

        #region public properties
        public Viewport Viewport { get; private set; }

        public PhysicsSimulator PhysicsSimulator { get; private set; }

        public SoundPlayer SoundPlayer { get; private set; }

        public Camera Camera { get; private set; }

        public RenderLoop RenderLoop { get; private set; }

        public Screen CurrentScreen
        {
            get { return currentScreen; }
        }

        public Visibility FramerateVisibility
        {
            get { return framerateText.Visibility; }
            set { framerateText.Visibility = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Creates the viewport, the simulator, the sound player, the camera and starts the frame loop.
        /// </summary>
        public void Initialize()
        {
            Width = viewportWidth;
            Height = viewportHeight;
            layoutRoot = new Canvas { Width = viewportWidth, Height = viewportHeight };
            Viewport = new Viewport { Width = viewportWidth, Height = viewportHeight };
            framerateText = new TextBlock { Foreground = new SolidColorBrush(Colors.White), Visibility = Visibility.Collapsed };
            Canvas soundHost = new Canvas { Visibility = Visibility.Collapsed };
            // The viewport is added first, so the frame rate text added after it sits on top of
            // every screen.
            layoutRoot.Children.Add(Viewport);
            layoutRoot.Children.Add(framerateText);
            layoutRoot.Children.Add(soundHost);
            Content = layoutRoot;

            PhysicsSimulator = new PhysicsSimulator(new Vector2(0, 3));
            SoundPlayer = new SoundPlayer(soundHost);
            Camera = new Camera();
            RenderLoop = new RenderLoop();
            CompositionTarget.Rendering += CompositionTarget_Rendering;
        }

        /// <summary>
        /// Shows the first screen at once.
        /// </summary>
        public void Navigate(Screen screen)
        {
            // No fade here: the old screen is deactivated, removed and disposed before the new one
            // is shown and activated in the same call.
            if (currentScreen != null)
            {
                Close(currentScreen);
            }
            Show(screen);
            screen.Activate();
        }

        public void Activate(Screen screen, FadeTransition transition)
        {
            Activate(screen, null, transition);
        }

        /// <summary>
        /// Fades the current screen out, shows the loading screen while the new one initializes,
        /// then fades the new screen in and activates it.
        /// </summary>
        public void Activate(Screen screen, Screen loadingScreen, FadeTransition transition)
        {
            // A transition in progress is not interrupted; this request is replayed when the
            // fade-in finishes.
            if (step != TransitionStep.None)
            {
                pendingActivation = () => Activate(screen, loadingScreen, transition);
                return;
            }
            nextScreen = screen;
            this.loadingScreen = loadingScreen;
            this.transition = transition;
            step = TransitionStep.FadingOut;
            if (currentScreen != null)
            {
                currentScreen.StartClosing();
            }
            transition.Begin(currentScreen == null ? null : currentScreen.Element, false);
        }
        #endregion

        #region private methods
        private void Show(Screen screen)
        {
            screen.Viewport = Viewport;
            screen.Initialize();
            // Inserted at index 0, so the new screen lies beneath anything already in the
            // viewport, such as the screen being faded out.
            Viewport.Children.Insert(0, screen.Element);
            currentScreen = screen;
        }

        private void Close(Screen screen)
        {
            screen.Deactivate();
            Viewport.Children.Remove(screen.Element);
            screen.Dispose();
            // Clears currentScreen only when it is this screen. Closing the old screen after Show
            // has made the loading screen current therefore leaves the loading screen in place.
            if (currentScreen == screen)
            {
                currentScreen = null;
            }
        }

        private void UpdateTransition(TimeSpan elapsedTime)
        {
            switch (step)
            {
                case TransitionStep.FadingOut:
                    // Update returns true once the fade-out is over; until then nothing else
                    // changes.
                    if (!transition.Update(elapsedTime)) return;
                    Screen oldScreen = currentScreen;
                    if (loadingScreen != null)
                    {
                        Show(loadingScreen);
                        loadingScreen.Activate();
                    }
                    if (oldScreen != null)
                    {
                        Close(oldScreen);
                    }
                    //The new screen initializes on the next frame, once the loading screen is shown.
                    step = TransitionStep.Loading;
                    // Without a loading screen there is nothing to show for a frame, so the
                    // Loading step runs at once with zero time.
                    if (loadingScreen == null)
                    {
                        UpdateTransition(TimeSpan.Zero);
                    }
                    break;
                case TransitionStep.Loading:
                    if (loadingScreen != null)
                    {
                        Close(loadingScreen);
                    }
                    // Cleared before Show, so the next screen's Initialize adds its bodies to an
                    // emptied simulator.
                    PhysicsSimulator.Clear();
                    Show(nextScreen);
                    step = TransitionStep.FadingIn;
                    transition.Begin(nextScreen.Element, true);
                    break;
                case TransitionStep.FadingIn:
                    if (!transition.Update(elapsedTime)) return;
                    step = TransitionStep.None;
                    nextScreen.Activate();
                    nextScreen = null;
                    loadingScreen = null;
                    if (pendingActivation != null)
                    {
                        Action activation = pendingActivation;
                        pendingActivation = null;
                        activation();
                    }
                    break;
            }
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            TimeSpan now = ((RenderingEventArgs)e).RenderingTime;
            // The first frame has no previous time and assumes one physics step. For example, a
            // RenderingTime of 1.250 s after 1.233 s gives 17 ms.
            TimeSpan elapsedTime = lastRenderingTime.HasValue ? now - lastRenderingTime.Value : TimeSpan.FromSeconds(RenderLoop.Step);
            lastRenderingTime = now;
            // Skips frames whose RenderingTime did not advance, which would otherwise feed zero or
            // negative time to every update.
            if (elapsedTime <= TimeSpan.Zero) return;

            TimeSpan gameTime = RenderLoop.Scale(elapsedTime);
            // Physics runs in whole steps of RenderLoop.Step seconds, as many as Advance returns
            // for the scaled time.
            int steps = RenderLoop.Advance(gameTime);
            for (int i = 0; i < steps; i++)
            {
                PhysicsSimulator.Update(RenderLoop.Step);
            }

            // Transitions use the real elapsed time, while the screen gets the scaled game time.
            UpdateTransition(elapsedTime);
            if (currentScreen != null)
            {
                currentScreen.Update(gameTime);
                // InterpolationFactor lets a screen draw bodies between their last two physics
                // positions.
                currentScreen.DrawFrame(gameTime, RenderLoop.InterpolationFactor);
                // The camera pans after the screen has drawn, and it moves only screens that are
                // FrameworkElements.
                Camera.Update(currentScreen.Element as FrameworkElement, Viewport);
            }
            UpdateFramerate(elapsedTime);
        }

        private void UpdateFramerate(TimeSpan elapsedTime)
        {
            frameCount++;
            framerateTime += elapsedTime;
            if (framerateTime < TimeSpan.FromSeconds(1)) return;
            // Frames divided by the seconds since the last reset: 61 frames over 1.02 s shows "60
            // fps".
            framerateText.Text = string.Format("{0:0} fps", frameCount / framerateTime.TotalSeconds);
            frameCount = 0;
            framerateTime = TimeSpan.Zero;
        }
        #endregion
    }
}
