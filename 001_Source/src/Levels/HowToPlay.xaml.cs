/*
 * Screen that only switches shared UI on and off. Initialize hides the framerate display and the
 * dive-selection panel. Activate shows the main menu and Deactivate hides it again, while Dispose,
 * Update and Draw do nothing.
 */
using System;
using System.Windows;
using FarseerGames.FarseerGame;
using FarseerGames.DiverGame.IO;
using FarseerGames.DiverGame.GameObjects;
using System.Windows.Controls;
using FarseerGames.DiverGame.Levels;
using System.Windows.Browser;



namespace FarseerGames.DiverGame.Levels
{
    public partial class HowToPlay : DiverScreen
    {       
        public HowToPlay()
        {
            InitializeComponent();   
        }
        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;           
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;

        }        
        /// <summary>
        /// The menu's visibility is set on each activation, so it shows only while this screen is
        /// the active one.
        /// </summary>
        public override void Activate()
        {
            Page.Instance.MainMenu.Visibility = Visibility.Visible;
        }
        public override void Deactivate()
        {
            Page.Instance.MainMenu.Visibility = Visibility.Collapsed;
        }
        public override void Dispose()
        {            
        }
        public override void Update(TimeSpan elapsedTime)
        {            
        }
        public override void Draw(TimeSpan elapsedTime)
        {            
        }

        
    }
}
