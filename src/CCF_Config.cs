using System.Collections.Generic;

/// <summary>
/// Configuration for Graph
/// </summary>
public class CCF_Config
{
    public List<CCF_Yref_Line_Item> yref_lines;
    public List<CCF_YScale_Item> yscale;
    public CCF_AveGraph ave_graph;

    /// <summary>
    /// Create a new Configuration for the Usage Graph.
    /// </summary>
    /// <param name="yref_lines_qty">Number of yref_lines.</param>
    /// <param name="yscaling_qty">Number of yscaling values.</param>
    public CCF_Config(int yref_lines_qty, int yscaling_qty)
    {

        yref_lines = new List<CCF_Yref_Line_Item>();

        // Zero leaves the list empty but not null; each pass adds one default item, so 3 gives
        // three.
        while (yref_lines_qty != 0)
        {
            yref_lines_qty--; yref_lines.Add(new CCF_Yref_Line_Item());
        }

        yscale = new List<CCF_YScale_Item>();

        // Same rule: one default scale entry per requested count.
        while (yscaling_qty != 0)
        {
            yscaling_qty--; yscale.Add(new CCF_YScale_Item());
        }

        ave_graph = new CCF_AveGraph();

    }
}
