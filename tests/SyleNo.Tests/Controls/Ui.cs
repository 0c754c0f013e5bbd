using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SyleNo.Tests.Controls
{
    /// <summary>
    /// WinForms tests run one at a time: Mono's WinForms driver is not shared safely between threads.
    /// </summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
    }

    /// <summary>
    /// What a user's click or key would reach: protected handlers, private parts of a control.
    /// </summary>
    internal static class Ui
    {
        public static object Call(object target, string name, params object[] args)
        {
            Type[] types = args.Select(a => a.GetType()).ToArray();
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
                if (m != null)
                {
                    return m.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    return (T)f.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static T Child<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks a control as the mouse would.</summary>
        public static void Click(Control control)
        {
            Call(control, "OnClick", EventArgs.Empty);
        }

        /// <summary>Shows the control on a form and lets it paint.</summary>
        public static Form Host(Control control)
        {
            Form form = new Form { Width = 640, Height = 480 };
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Counts the pixels in area of the control's own painting that match.</summary>
        public static int Pixels(Control control, Rectangle area, Func<Color, bool> match)
        {
            using (var bmp = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bmp, new Rectangle(Point.Empty, control.Size));
                int count = 0;
                for (int x = area.Left; x < area.Right; x++)
                {
                    for (int y = area.Top; y < area.Bottom; y++)
                    {
                        count += match(bmp.GetPixel(x, y)) ? 1 : 0;
                    }
                }
                return count;
            }
        }

        /// <summary>Whether the control's pixel on the screen shows top at alpha over under, give or take rounding.</summary>
        public static bool ShowsOnScreen(Control control, Point at, Color top, int alpha, Color under)
        {
            using (var bmp = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(control.PointToScreen(at), Point.Empty, bmp.Size);
                }
                Color seen = bmp.GetPixel(0, 0);
                Func<int, int, int, bool> near = (s, t, u) => Math.Abs(s - (t * alpha + u * (255 - alpha)) / 255) <= 2;
                return near(seen.R, top.R, under.R) && near(seen.G, top.G, under.G) && near(seen.B, top.B, under.B);
            }
        }

        /// <summary>Pumps messages until the condition holds or ten seconds pass.</summary>
        public static bool Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }
    }
}
