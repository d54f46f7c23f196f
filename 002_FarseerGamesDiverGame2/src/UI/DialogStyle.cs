/*
 * Enumerates dialog display modes: non-modal, modal, and modal dimmed.
 */
using System.Windows.Controls;
using FarseerGames.DiverGame2.GameObjects;

namespace FarseerGames.DiverGame2.UI
{
    public enum DialogStyle
    {
        NonModal,
        Modal,
        ModalDimmed,
    }

}
