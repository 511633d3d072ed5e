// Stand-in for the ERP's tree helpers (SelroTro.Ogolne.Extensions): every node under a collection,
// at every depth.
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelroTro.Ogolne.Extensions
{
    public static class TreeNodeExtensions
    {
        public static IEnumerable<TreeNode> Descendants(this TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in node.Nodes.Descendants())
                    yield return child;
            }
        }
    }
}
