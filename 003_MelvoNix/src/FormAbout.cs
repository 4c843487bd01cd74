/*
 * Builds a fixed-size About dialog with a picture and four labels, whose names and texts come from
 * Localization.StringTable by integer key. The constructor calls Bootstrap.Initializer.Ping, then
 * RegisterInstance, then InitializeComponent, which creates and arranges the controls. Every
 * property assignment goes through a static helper below that takes object and casts it to the
 * WinForms type it needs. Because of this, a mismatched argument compiles but throws
 * InvalidCastException at run time.
 */
namespace MelvoNix
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Resources;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	public partial class FormAbout : Form
	{
		/// <summary>
		/// Dispose frees this container only when it is non-null and disposal is explicit.
		/// </summary>
		private IContainer components;
		private Label lblWarning;
		private Label label2;
		private Label label5;
		private PictureBox pictureBox1;
		private Label label1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormAbout()
		{
			// Ping runs before any control exists, so it cannot rely on this form's controls.
			FormAbout.ShowMainForm();
			FormAbout.RegisterInstance(this);
			this.InitializeComponent();
		}

		/// <summary>
		/// Makes the new instance known. No part of the program gives it a body, so the call
		/// compiles away.
		/// </summary>
		static partial void RegisterInstance(FormAbout form);

		/// <summary>
		/// InitializeComponent attaches this handler to Load through AddLoadHandler, so code placed
		/// here runs when the form first loads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FormAbout_Load(object o, EventArgs s)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// When disposing is false, the call comes from finalization, and managed members must
			// not be touched.
			if (disposing && this.components != null)
			{
				FormAbout.DisposeObject(this.components);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The resource manager is keyed by a Type resolved from a metadata token and supplies only
		/// the picture and the form icon. BeginInit on the picture box and SuspendLayout on the
		/// form come first, then the property settings and the Controls.Add calls. EndInit,
		/// ResumeLayout(false) and an explicit PerformLayout close the sequence. With
		/// AutoScaleMode.Font and dimensions 6x13, a font that measures 12x26 would double every
		/// size and location.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(FormAbout.ResolveType(FormAbout.ResolveTypeHandle(33554442)));
			this.lblWarning = new Label();
			this.label2 = new Label();
			this.label5 = new Label();
			this.pictureBox1 = new PictureBox();
			this.label1 = new Label();
			FormAbout.BeginInitControl(this.pictureBox1);
			FormAbout.SuspendControlLayout(this);
			FormAbout.SetForeColor(this.lblWarning, FormAbout.GetMutedColor());
			FormAbout.SetLocation(this.lblWarning, new Point(13, 130));
			FormAbout.SetControlName(this.lblWarning, FormAbout.GetResourceString(488));
			FormAbout.SetSize(this.lblWarning, new Size(357, 57));
			FormAbout.SetTabIndex(this.lblWarning, 30);
			FormAbout.SetText(this.lblWarning, FormAbout.GetResourceString(506));
			FormAbout.SetTextAlign(this.lblWarning, ContentAlignment.MiddleLeft);
			FormAbout.SetAutoSize(this.label2, true);
			FormAbout.SetForeColor(this.label2, FormAbout.GetMutedColor());
			FormAbout.SetLocation(this.label2, new Point(13, 81));
			FormAbout.SetControlName(this.label2, FormAbout.GetResourceString(776));
			FormAbout.SetSize(this.label2, new Size(179, 13));
			FormAbout.SetTabIndex(this.label2, 31);
			FormAbout.SetText(this.label2, FormAbout.GetResourceString(792));
			FormAbout.SetAutoSize(this.label5, true);
			FormAbout.SetForeColor(this.label5, FormAbout.GetMutedColor());
			FormAbout.SetLocation(this.label5, new Point(13, 62));
			FormAbout.SetControlName(this.label5, FormAbout.GetResourceString(866));
			FormAbout.SetSize(this.label5, new Size(238, 13));
			FormAbout.SetTabIndex(this.label5, 32);
			FormAbout.SetText(this.label5, FormAbout.GetResourceString(882));
			FormAbout.SetImage(this.pictureBox1, (Image)FormAbout.GetResourceObject(componentResourceManager, FormAbout.GetResourceString(968)));
			FormAbout.SetLocation(this.pictureBox1, new Point(12, 12));
			FormAbout.SetControlName(this.pictureBox1, FormAbout.GetResourceString(1006));
			FormAbout.SetSize(this.pictureBox1, new Size(159, 45));
			FormAbout.SetSizeMode(this.pictureBox1, PictureBoxSizeMode.AutoSize);
			FormAbout.SetPictureTabIndex(this.pictureBox1, 29);
			FormAbout.SetTabStop(this.pictureBox1, false);
			FormAbout.SetAutoSize(this.label1, true);
			FormAbout.SetFont(this.label1, new Font((string)FormAbout.GetResourceString(1032), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)204));
			FormAbout.SetLocation(this.label1, new Point(13, 110));
			FormAbout.SetControlName(this.label1, FormAbout.GetResourceString(1076));
			FormAbout.SetSize(this.label1, new Size(134, 15));
			FormAbout.SetTabIndex(this.label1, 28);
			FormAbout.SetText(this.label1, FormAbout.GetResourceString(1092));
			FormAbout.SetAutoScaleDimensions(this, new SizeF(6f, 13f));
			FormAbout.SetAutoScaleMode(this, AutoScaleMode.Font);
			FormAbout.SetClientSize(this, new Size(382, 200));
			FormAbout.AddControl(FormAbout.GetControls(this), this.lblWarning);
			FormAbout.AddControl(FormAbout.GetControls(this), this.label2);
			FormAbout.AddControl(FormAbout.GetControls(this), this.label5);
			FormAbout.AddControl(FormAbout.GetControls(this), this.pictureBox1);
			FormAbout.AddControl(FormAbout.GetControls(this), this.label1);
			FormAbout.SetBorderStyle(this, FormBorderStyle.FixedSingle);
			FormAbout.SetIcon(this, (Icon)FormAbout.GetResourceObject(componentResourceManager, FormAbout.GetResourceString(1134)));
			FormAbout.SetMaximizeBox(this, false);
			FormAbout.SetMinimizeBox(this, false);
			FormAbout.SetFormName(this, FormAbout.GetResourceString(1158));
			FormAbout.SetStartPosition(this, FormStartPosition.CenterScreen);
			FormAbout.SetText(this, FormAbout.GetResourceString(1180));
			FormAbout.AddLoadHandler(this, new EventHandler(this.FormAbout_Load));
			FormAbout.EndInitialize(this.pictureBox1);
			FormAbout.ResumeControlLayout(this, false);
			FormAbout.ApplyLayout(this);
		}

		/// <summary>
		/// Shows nothing itself; it only forwards to Bootstrap.Initializer.Ping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowMainForm()
		{
			Bootstrap.Initializer.Ping();
		}

		/// <summary>
		/// A non-disposable argument throws InvalidCastException, and null throws
		/// NullReferenceException, which is why Dispose checks for null first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object o)
		{
			((IDisposable)o).Dispose();
		}

		/// <summary>
		/// MetadataHelpers.MetadataResolver turns the integer token into a handle, which
		/// ResolveType then converts to a Type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return MetadataHelpers.MetadataResolver.GetTypeHandleFromToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type ResolveType(RuntimeTypeHandle o)
		{
			return Type.GetTypeFromHandle(o);
		}

		/// <summary>
		/// Must be matched by EndInitialize on the same object, which InitializeComponent does
		/// after all properties are set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginInitControl(object o)
		{
			((ISupportInitialize)o).BeginInit();
		}

		/// <summary>
		/// Pairs with ResumeControlLayout; until then, property changes do not trigger layout
		/// passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object o)
		{
			((Control)o).SuspendLayout();
		}

		/// <summary>
		/// Shared foreground colour for the warning label and two of the other labels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetMutedColor()
		{
			return Color.DimGray;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetForeColor(object o, Color s)
		{
			((Control)o).ForeColor = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLocation(object o, Point s)
		{
			((Control)o).Location = s;
		}

		/// <summary>
		/// Returns object, so the string cast happens later in helpers such as SetText and
		/// SetControlName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceString(int o)
		{
			return Localization.StringTable.GetString(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object o, object s)
		{
			((Control)o).Name = (string)s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSize(object o, Size s)
		{
			((Control)o).Size = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object o, int s)
		{
			((Control)o).TabIndex = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetText(object o, object s)
		{
			((Control)o).Text = (string)s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextAlign(object o, ContentAlignment s)
		{
			((Label)o).TextAlign = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoSize(object o, bool s)
		{
			((Control)o).AutoSize = s;
		}

		/// <summary>
		/// ResourceManager.GetObject returns null for a missing key, which leaves the image or icon
		/// unset rather than throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceObject(object o, object s)
		{
			return ((ResourceManager)o).GetObject((string)s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetImage(object o, object s)
		{
			((PictureBox)o).Image = (Image)s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSizeMode(object o, PictureBoxSizeMode s)
		{
			((PictureBox)o).SizeMode = s;
		}

		/// <summary>
		/// Casts to PictureBox instead of Control, so it accepts only picture boxes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPictureTabIndex(object o, int s)
		{
			((PictureBox)o).TabIndex = s;
		}

		/// <summary>
		/// Keeps the picture out of the Tab key order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabStop(object o, bool s)
		{
			((PictureBox)o).TabStop = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFont(object o, object s)
		{
			((Control)o).Font = (Font)s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleDimensions(object o, SizeF s)
		{
			((ContainerControl)o).AutoScaleDimensions = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleMode(object o, AutoScaleMode s)
		{
			((ContainerControl)o).AutoScaleMode = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetClientSize(object o, Size s)
		{
			((Form)o).ClientSize = s;
		}

		/// <summary>
		/// Returns the form's ControlCollection as object, to be passed to AddControl.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object o)
		{
			return ((Control)o).Controls;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object o, object s)
		{
			((Control.ControlCollection)o).Add((Control)s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBorderStyle(object o, FormBorderStyle s)
		{
			((Form)o).FormBorderStyle = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetIcon(object o, object s)
		{
			((Form)o).Icon = (Icon)s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMaximizeBox(object o, bool s)
		{
			((Form)o).MaximizeBox = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMinimizeBox(object o, bool s)
		{
			((Form)o).MinimizeBox = s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormName(object o, object s)
		{
			((Control)o).Name = (string)s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStartPosition(object o, FormStartPosition s)
		{
			((Form)o).StartPosition = s;
		}

		/// <summary>
		/// Adds to the Load event rather than replacing it, so calling it twice would run the
		/// handler twice.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddLoadHandler(object o, object s)
		{
			((Form)o).Load += (EventHandler)s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EndInitialize(object o)
		{
			((ISupportInitialize)o).EndInit();
		}

		/// <summary>
		/// Passing false skips the immediate layout, because ApplyLayout performs it next.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(object o, bool s)
		{
			((Control)o).ResumeLayout(s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyLayout(object o)
		{
			((Control)o).PerformLayout();
		}
	}
}
