/*
 * Draws a jointed diver from physics bodies: seven appendage canvases follow their bodies' poses,
 * and five small ellipses mark the joints. LoadGraphics must run after the seven canvases are
 * assigned and before Draw or the Visibility setter. It gives each canvas its scale transform and
 * creates the joint ellipses that those members use. Each frame, Draw reads the Diver's appendage
 * bodies, converts simulation units to display units and hands the results to RenderHelper. All
 * sizes follow diver.Scale as it stands when LoadGraphics runs.
 */
using FarseerGames.FarseerGame.RenderSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FarseerGames.DiverGame2.World
{
  public class DiverView
  {
    #region Constructor

    /// <summary>
    /// Source of every pose and of the Scale factor; the constructor only stores it, so it must be
    /// non-null by the time LoadGraphics or Draw runs.
    /// </summary>
    private Diver diver;

    public DiverView(Diver diver)
    {
      this.diver = diver;
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// Write-only; applies one value to all seven canvases and five joint ellipses, so it throws a
    /// NullReferenceException if set before LoadGraphics has created the ellipses or while any
    /// canvas is unassigned.
    /// </summary>
    public Visibility Visibility
    {
      set
      {
        headCanvas.Visibility = value;
        forearmCanvas.Visibility = value;
        upperArmCanvas.Visibility = value;
        torsoCanvas.Visibility = value;
        upperLegCanvas.Visibility = value;
        lowerLegCanvas.Visibility = value;
        footCanvas.Visibility = value;
        hipView.Visibility = value;
        rightAnkleView.Visibility = value;
        rightKneeView.Visibility = value;
        rightElbowView.Visibility = value;
        shoulderView.Visibility = value;
      }
    }

    #endregion Properties

    private Color fillColor = Colors.Black;

    private Color borderColor = Colors.Black;

    /// <summary>
    /// Read only when LoadGraphics builds the joint brushes, so changes made afterwards do not
    /// reach ellipses already created.
    /// </summary>
    private Color jointFillColor = Colors.Black;

    private Color jointStrokeColor = Colors.Black;

    /// <summary>
    /// Nothing in this class creates the seven appendage canvases; the owner must assign them
    /// before LoadGraphics, which replaces their RenderTransform.
    /// </summary>
    internal Canvas headCanvas;

    internal Canvas forearmCanvas;

    internal Canvas upperArmCanvas;

    internal Canvas torsoCanvas;

    internal Canvas upperLegCanvas;

    internal Canvas lowerLegCanvas;

    internal Canvas footCanvas;

    /// <summary>
    /// Set in LoadGraphics from diver.Scale and used directly as each joint ellipse's width and
    /// height; with Scale 2 they become 6, 4 and 3.
    /// </summary>
    private float jointRadiusLarge;

    private float jointRadiusMedium;

    private float jointRadiusSmall;

    /// <summary>
    /// Joint markers stay null until LoadGraphics creates them and adds them to its target canvas.
    /// </summary>
    public Ellipse hipView;

    public Ellipse rightAnkleView;

    public Ellipse rightKneeView;

    public Ellipse rightElbowView;

    public Ellipse shoulderView;

    #region Public Methods

    /// <summary>
    /// The canvas argument is only the parent for the new joint ellipses; the appendage canvases
    /// are not added to it. Each call adds five more ellipses and overwrites the fields, so a
    /// second call leaves the first set on the canvas.
    /// </summary>
    public void LoadGraphics(Canvas canvas)
    {
      SetScale(headCanvas);
      SetScale(torsoCanvas);
      SetScale(upperArmCanvas);
      SetScale(forearmCanvas);
      SetScale(upperLegCanvas);
      SetScale(lowerLegCanvas);
      SetScale(footCanvas);

      jointRadiusLarge = 3.00f * diver.Scale;
      jointRadiusMedium = 2.00f * diver.Scale;
      jointRadiusSmall = 1.50f * diver.Scale;

      // Ankle and hip get the medium size, the knee the large, and the elbow and shoulder the
      // small; each ellipse gets its own stroke and fill brushes.
      rightAnkleView = new Ellipse();
      rightAnkleView.Width = jointRadiusMedium;
      rightAnkleView.Height = jointRadiusMedium;
      rightAnkleView.Stroke = new SolidColorBrush(jointStrokeColor);
      rightAnkleView.Fill = new SolidColorBrush(jointFillColor);
      canvas.Children.Add(rightAnkleView);

      rightKneeView = new Ellipse();
      rightKneeView.Width = jointRadiusLarge;
      rightKneeView.Height = jointRadiusLarge;
      rightKneeView.Stroke = new SolidColorBrush(jointStrokeColor);
      rightKneeView.Fill = new SolidColorBrush(jointFillColor);
      canvas.Children.Add(rightKneeView);

      rightElbowView = new Ellipse();
      rightElbowView.Width = jointRadiusSmall;
      rightElbowView.Height = jointRadiusSmall;
      rightElbowView.Stroke = new SolidColorBrush(jointStrokeColor);
      rightElbowView.Fill = new SolidColorBrush(jointFillColor);
      canvas.Children.Add(rightElbowView);

      hipView = new Ellipse();
      hipView.Width = jointRadiusMedium;
      hipView.Height = jointRadiusMedium;
      hipView.Stroke = new SolidColorBrush(jointStrokeColor);
      hipView.Fill = new SolidColorBrush(jointFillColor);
      canvas.Children.Add(hipView);

      shoulderView = new Ellipse();
      shoulderView.Width = jointRadiusSmall;
      shoulderView.Height = jointRadiusSmall;
      shoulderView.Stroke = new SolidColorBrush(jointStrokeColor);
      shoulderView.Fill = new SolidColorBrush(jointFillColor);
      canvas.Children.Add(shoulderView);
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Replaces the canvas's RenderTransform with a new group ordered scale, then translate, then
    /// rotate; because the translate and the angle are zero, the group at creation only scales by
    /// diver.Scale on both axes.
    /// </summary>
    private void SetScale(Canvas canvas)
    {
      ScaleTransform scaleTransform = new ScaleTransform();
      scaleTransform.ScaleX = diver.Scale;
      scaleTransform.ScaleY = diver.Scale;

      TranslateTransform translateTransform = new TranslateTransform();
      translateTransform.X = 0;
      translateTransform.Y = 0;

      RotateTransform rotateTransform = new RotateTransform();
      rotateTransform.Angle = 0;
      rotateTransform.Angle = 0;

      TransformGroup transformGroup = new TransformGroup();
      transformGroup.Children.Add(scaleTransform);
      transformGroup.Children.Add(translateTransform);
      transformGroup.Children.Add(rotateTransform);

      canvas.RenderTransform = transformGroup;
    }

    /// <summary>
    /// Each appendage call passes the previous and current position in display units, the previous
    /// and current rotation, the angular velocity and interpolationFactor, so any blending of the
    /// two poses is left to RenderHelper.
    /// </summary>
    public void Draw(float interpolationFactor)
    {
      RenderHelper.RenderFrameworkElement(headCanvas, ConvertUnits.ToDisplayUnits(diver.headAppendage.Body._previousPosition), ConvertUnits.ToDisplayUnits(diver.headAppendage.Body.Position), diver.headAppendage.Body._previousRotation, diver.headAppendage.Body.Rotation, diver.headAppendage.Body.AngularVelocity, interpolationFactor);
      RenderHelper.RenderFrameworkElement(torsoCanvas, ConvertUnits.ToDisplayUnits(diver.torsoAppendage.Body._previousPosition), ConvertUnits.ToDisplayUnits(diver.torsoAppendage.Body.Position), diver.torsoAppendage.Body._previousRotation, diver.torsoAppendage.Body.Rotation, diver.torsoAppendage.Body.AngularVelocity, interpolationFactor);
      RenderHelper.RenderFrameworkElement(upperArmCanvas, ConvertUnits.ToDisplayUnits(diver.upperArmAppendage.Body._previousPosition), ConvertUnits.ToDisplayUnits(diver.upperArmAppendage.Body.Position), diver.upperArmAppendage.Body._previousRotation, diver.upperArmAppendage.Body.Rotation, diver.upperArmAppendage.Body.AngularVelocity, interpolationFactor);
      RenderHelper.RenderFrameworkElement(forearmCanvas, ConvertUnits.ToDisplayUnits(diver.forearmAppendage.Body._previousPosition), ConvertUnits.ToDisplayUnits(diver.forearmAppendage.Body.Position), diver.forearmAppendage.Body._previousRotation, diver.forearmAppendage.Body.Rotation, diver.forearmAppendage.Body.AngularVelocity, interpolationFactor);
      RenderHelper.RenderFrameworkElement(upperLegCanvas, ConvertUnits.ToDisplayUnits(diver.upperLegAppendage.Body._previousPosition), ConvertUnits.ToDisplayUnits(diver.upperLegAppendage.Body.Position), diver.upperLegAppendage.Body._previousRotation, diver.upperLegAppendage.Body.Rotation, diver.upperLegAppendage.Body.AngularVelocity, interpolationFactor);
      RenderHelper.RenderFrameworkElement(lowerLegCanvas, ConvertUnits.ToDisplayUnits(diver.lowerLegAppendage.Body._previousPosition), ConvertUnits.ToDisplayUnits(diver.lowerLegAppendage.Body.Position), diver.lowerLegAppendage.Body._previousRotation, diver.lowerLegAppendage.Body.Rotation, diver.lowerLegAppendage.Body.AngularVelocity, interpolationFactor);
      RenderHelper.RenderFrameworkElement(footCanvas, ConvertUnits.ToDisplayUnits(diver.footAppendage.Body._previousPosition), ConvertUnits.ToDisplayUnits(diver.footAppendage.Body.Position), diver.footAppendage.Body._previousRotation, diver.footAppendage.Body.Rotation, diver.footAppendage.Body.AngularVelocity, interpolationFactor);

      // Joints use the overload with rotation 0 and no previous pose: each ellipse sits at an
      // anchor's current world position. The ankle and knee use Anchor1 of the lower and upper
      // leg, the elbow uses Anchor2 of the upper arm, and the hip and shoulder use the torso's
      // Anchor1 and Anchor2.
      RenderHelper.RenderFrameworkElement(rightAnkleView, ConvertUnits.ToDisplayUnits(diver.lowerLegAppendage.Body.GetWorldPosition(diver.lowerLegAppendage.Anchor1)), 0);
      RenderHelper.RenderFrameworkElement(rightKneeView, ConvertUnits.ToDisplayUnits(diver.upperLegAppendage.Body.GetWorldPosition(diver.upperLegAppendage.Anchor1)), 0);
      RenderHelper.RenderFrameworkElement(rightElbowView, ConvertUnits.ToDisplayUnits(diver.upperArmAppendage.Body.GetWorldPosition(diver.upperArmAppendage.Anchor2)), 0);
      RenderHelper.RenderFrameworkElement(hipView, ConvertUnits.ToDisplayUnits(diver.torsoAppendage.Body.GetWorldPosition(diver.torsoAppendage.Anchor1)), 0);
      RenderHelper.RenderFrameworkElement(shoulderView, ConvertUnits.ToDisplayUnits(diver.torsoAppendage.Body.GetWorldPosition(diver.torsoAppendage.Anchor2)), 0);
    }

    #endregion Private Methods
  }
}
