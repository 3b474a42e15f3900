using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvteVia.Tests
{
	/// <summary>
	/// Reaches the controls the way Windows Forms does: their window messages, event handlers and
	/// the state they keep, and reads what reached the screen.
	/// </summary>
	static class Ui
	{
		/// <summary>
		/// Any instance member, public or not.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static object Get(object target, string name)
		{
			// Walks down through the base types using DeclaredOnly, so private members of base
			// classes are found too; a field is tried before a property, and the most derived type
			// wins.
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (field != null)
					return field.GetValue(target);
				PropertyInfo property = t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
				if (property != null)
					return property.GetValue(target, null);
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		public static object Call(object target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo method in t.GetMethods(Any | BindingFlags.DeclaredOnly))
					if (method.Name == name && method.GetParameters().Length == args.Length)
						return method.Invoke(target, args);
			throw new MissingMethodException(target.GetType().Name, name);
		}

		public static void Pump()
		{
			// Ten rounds of DoEvents with a 20 ms sleep, about 200 ms, let queued painting and
			// window moves complete; tests run one at a time since they share the pointer and the
			// screen.
			for (int i = 0; i < 10; i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public static Color ScreenPixel(int x, int y)
		{
			using (Bitmap bmp = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(bmp))
					g.CopyFromScreen(x, y, 0, 0, new Size(1, 1));
				return bmp.GetPixel(0, 0);
			}
		}

		public static Bitmap Paint(Control control)
		{
			Bitmap bmp = new Bitmap(control.Width, control.Height);
			using (Graphics g = Graphics.FromImage(bmp))
				Call(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
			return bmp;
		}

		public static void AssertColour(string expected, Color actual)
		{
			// Only red, green and blue are compared; alpha is masked off.
			Assert.Equal(ColorTranslator.FromHtml(expected).ToArgb() & 0xFFFFFF, actual.ToArgb() & 0xFFFFFF);
		}
	}
}
