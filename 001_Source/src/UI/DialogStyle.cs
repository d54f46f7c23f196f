using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame.ScreenSystem;

namespace FarseerGames.DiverGame.UI
{
    #region DialogStyle enum
    /// <summary>
    /// Determines how the dialog behaves with respect to mouse input. 
    /// </summary>
    public enum DialogStyle
    {
        /// <summary>
        /// Mouse input is available to all screens.
        /// </summary>
        NonModal,

        /// <summary>
        /// Mouse input is available only to this screen.
        /// </summary>
        Modal,

        /// <summary>
        /// This is considered a dialog screen.
        /// </summary>
        ModalDimmed,
    }
    #endregion
}
