/*
 * A list of integers with no members beyond those of List<int>.
 */
using System.Collections.Generic;

namespace FarseerGames.DiverGame.IO
{
    public class LevelsCompletedList : List<int>
    {
    }
}
