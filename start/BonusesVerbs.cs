using System.Windows.Forms;
using GALBEVIA.Bonuses.UI;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Opens the bonus thresholds screen (jobs 1-2) on its own.</summary>
        static int Bonuses(string[] args)
        {
            Application.Run(new BonusesForm(null));
            return 0;
        }
    }
}
