/*
 * Fades elements to a target opacity over 500 ms, showing them before a fade-in and collapsing
 * them after a fade to zero.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace GatesWpf {
	public static class Fader {
		public static void AnimateOpacity(double dest, params UIElement[] target) {
			if (dest > 0) {
				foreach (var t in target) {
					t.Visibility = Visibility.Visible;
				}
			}

			DoubleAnimation da = new DoubleAnimation(dest, new Duration(TimeSpan.FromMilliseconds(500)));

			// Over the 500 ms, the first 100 ms speed up and the last 100 ms slow down.
			da.AccelerationRatio = 0.2;
			da.DecelerationRatio = 0.2;

			// Select is lazy, so each SetTarget on the shared animation runs just before that
			// storyboard's Begin in the loop below.
			var storyboards = target.Select(t => {
				Storyboard storyboard = new Storyboard { Children = { da } };
				Storyboard.SetTarget(da, t);
				Storyboard.SetTargetProperty(da, new PropertyPath(UIElement.OpacityProperty));
				// Stop drops the animated value at the end, so the handler writes dest as the
				// local Opacity to keep it.
				storyboard.FillBehavior = FillBehavior.Stop;
				storyboard.Completed += (object sender2, EventArgs e2) => {
					t.Opacity = dest;
					if (dest == 0) t.Visibility = Visibility.Collapsed;
				};
				return storyboard;
			});

			foreach (var sb in storyboards) {
				sb.Begin();
			}
		}

		/// <summary>
		/// Same steps as AnimateOpacity, for Gate arrays.
		/// </summary>
		public static void AnimateGateOpacity(double dest, params Gate[] target) {
			if (dest > 0) {
				foreach (var t in target) {
					t.Visibility = Visibility.Visible;
				}
			}

			DoubleAnimation da = new DoubleAnimation(dest, new Duration(TimeSpan.FromMilliseconds(500)));

			da.AccelerationRatio = 0.2;
			da.DecelerationRatio = 0.2;

			var storyboards = target.Select(t => {
				Storyboard storyboard = new Storyboard { Children = { da } };
				Storyboard.SetTarget(da, t);
				Storyboard.SetTargetProperty(da, new PropertyPath(UIElement.OpacityProperty));
				storyboard.FillBehavior = FillBehavior.Stop;
				storyboard.Completed += (object sender2, EventArgs e2) => {
					t.Opacity = dest;
					if (dest == 0) t.Visibility = Visibility.Collapsed;
				};
				return storyboard;
			});

			foreach (var sb in storyboards) {
				sb.Begin();
			}
		}
	}
}
