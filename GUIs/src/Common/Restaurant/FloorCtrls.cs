using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Restaurant {
  // The pieces a floor is laid out with in the floor designer (FloorDesignerForm) besides the tables:
  // the floor itself, walls, plants, panels, tiled areas, labels, pictures and a grid. The restaurant
  // screen builds them back from the saved layout (GUIs.Raw.God).

  /// <summary>The floor: the root of a new layout.</summary>
  public class EmptyUserControl : UserControl {
    public EmptyUserControl() {
      BackColor = Color.DimGray;
      Size = new Size(800, 600);
    }
  }

  /// <summary>A wall: horizontal when wider than high; the designer swaps width and height to turn it.</summary>
  public class WallCtrl : Panel {
    public WallCtrl() {
      BackColor = Color.Black;
      Size = new Size(200, 10);
    }
  }

  public class BushPicture : PictureBox {
    public BushPicture() {
      BackColor = Color.ForestGreen;
      Size = new Size(40, 40);
    }
  }

  public class EmptyPanel : Panel {
    public EmptyPanel() {
      BorderStyle = BorderStyle.FixedSingle;
      Size = new Size(200, 100);
    }
  }

  /// <summary>An area laid with square tiles of two colours.</summary>
  public class TilesPanel : Panel {
    protected Color TileColor1 = Color.BurlyWood;
    protected Color TileColor2 = Color.Wheat;
    protected int TileSize = 20;

    public TilesPanel() {
      DoubleBuffered = true;
      Size = new Size(200, 100);
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      using (var b1 = new SolidBrush(TileColor1))
      using (var b2 = new SolidBrush(TileColor2))
        for (int x = 0; x < Width; x += TileSize)
          for (int y = 0; y < Height; y += TileSize)
            e.Graphics.FillRectangle(((x + y) / TileSize) % 2 == 0 ? b1 : b2, x, y, TileSize, TileSize);
    }
  }

  public class TilesPanelB : TilesPanel {
    public TilesPanelB() {
      TileColor1 = Color.SlateGray;
      TileColor2 = Color.LightSlateGray;
    }
  }

  public class TilesPanelC : TilesPanel {
    public TilesPanelC() {
      TileColor1 = Color.White;
      TileColor2 = Color.Black;
      TileSize = 10;
    }
  }

  public class EmptyLabel : Label {
    public EmptyLabel() {
      AutoSize = true;
      Text = "Label";
    }
  }

  public class EmptyPictureBox : PictureBox {
    public EmptyPictureBox() {
      SizeMode = PictureBoxSizeMode.Zoom;
      Size = new Size(100, 100);
    }
  }

  /// <summary>A grid of equal cells to line tables up in.</summary>
  public class EmptyGrid : TableLayoutPanel {
    public EmptyGrid() {
      CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
      ColumnCount = 4;
      RowCount = 4;
      for (int i = 0; i < 4; i++) {
        ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
        RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      }
      Size = new Size(200, 200);
    }
  }
}
