/*
 * Code-behind for a map view that shows each Betrieb with a known location as a marker on a WPF
 * map control, plus one marker for the selected Betrieb and one for the current position. The
 * constructor sets the process-wide default web proxy from the sync settings before the markup is
 * built. It then adds a single marker layer that every later method fills. On load, markers are
 * built from the view model and the view is fitted to a bounding box around them. Each view-change
 * frame updates the coordinate read-outs, syncs the zoom slider under a guard flag, hides a
 * loading error once, and rescales markers by zoom band.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.UIElements;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Maps.MapControl.WPF.Design;
using Microsoft.Maps.MapControl.WPF.Overlays;
using Microsoft.Win32;
using NLog;
using WPFLocalizeExtension.Extensions;
using Point = System.Windows.Point;
using ProxyUsageProfile = MobileClientXT.Domain.Settings.ProxyUsageProfile;

namespace MobileClientXT.Presentation.Views.Betriebe {
	/// <summary>
	/// Interaction logic for BetriebMapView.xaml
	/// </summary>
	public partial class BetriebMapView : IBetriebMapView {
		/// <summary>
		/// Resource dictionary key used with LocTextExtension to resolve the localized label of the
		/// current-position marker.
		/// </summary>
		private const string DICTIONARY = "Client:Presentation.Views.Betriebe.BetriebMapViewRes";
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		private readonly LocationConverter locConverter = new LocationConverter();
		/// <summary>
		/// Holds every marker; SetMapMarker clears it completely, which also drops the selection
		/// and position markers until they are re-added.
		/// </summary>
		private readonly MapLayer imageLayer = new MapLayer() { Name = "betriebLayer" };
		/// <summary>
		/// Single reused instance; it starts at 0,0 and is only placed on the layer once a selected
		/// Betrieb supplies coordinates.
		/// </summary>
		private readonly MapMarkerControl selectedBetriebMarker = new MapMarkerControl(0, 0, markerType: MapMarkerControl.MarkerType.Selection);
		private readonly MapMarkerControl currentPositionMarker = new MapMarkerControl(0, 0, markerType: MapMarkerControl.MarkerType.Position);

		/// <summary>
		/// Last applied size factor; it starts at 0, so the first ZoomLevelCheck always sees a
		/// change and applies a factor.
		/// </summary>
		private double markersize;
		/// <summary>
		/// Set once the map's built-in error message has been hidden; from then on
		/// MapOnLoadingError no longer shows the offline hint.
		/// </summary>
		private bool isRemoved;
		private bool isError;
		/// <summary>
		/// Extra degrees added on every side of the bounding box; BoundingBox doubles it per click.
		/// </summary>
		private double cushion = 0.1;
		/// <summary>
		/// False until the first view-change frame and during programmatic slider updates, so the
		/// slider's ValueChanged does not write the zoom back into the map.
		/// </summary>
		private bool enableSliderEvent;

		[ImportingConstructor]
		public BetriebMapView(IConfigurationService configurationService) {
			// Runs before InitializeComponent, so WebRequest.DefaultWebProxy is already configured
			// when the markup's controls are created.
			this.SetProxy(configurationService.GetUserSettings().SyncSettings);
			this.InitializeComponent();
			SystemEvents.DisplaySettingsChanged += this.DisplaySettingsChanged;
			this.betriebMap.Focus();
			this.betriebMap.ViewChangeOnFrame += OnViewChangeOnFrameBetriebMap;
			// The layer is added once here; all later code only changes its children.
			this.betriebMap.Children.Add(this.imageLayer);
		}

		/// <summary>
		/// Resolved anew on every access through GetMobilViewModel rather than cached.
		/// </summary>
		private BetriebMapViewModel ViewModel {
			get { return this.GetMobilViewModel<BetriebMapViewModel>(); }
		}

		/// <summary>
		/// The first call stores the system default proxy in CommonUtils.TransparentProxy so it can
		/// be restored after a later custom or null proxy replaced it. Both system-settings
		/// profiles restore that stored proxy. puNoProxy sets null. Any other profile builds a
		/// WebProxy from address and port, adding credentials only for puCustomSettings.
		/// </summary>
		private void SetProxy(SyncSettings settings) {
			if (CommonUtils.TransparentProxy == null) {
				CommonUtils.TransparentProxy = WebRequest.DefaultWebProxy;
			}
			if (settings.ProxyUsageProfile == ProxyUsageProfile.puIESetting || settings.ProxyUsageProfile == ProxyUsageProfile.UseSystemSettingsWithStoredCredentials) {
				//soll Systemeinstellungen übernehmen
				if (WebRequest.DefaultWebProxy != CommonUtils.TransparentProxy) {
					WebRequest.DefaultWebProxy = CommonUtils.TransparentProxy;
				}
				if (settings.ProxyUsageProfile == ProxyUsageProfile.UseSystemSettingsWithStoredCredentials) {
					// The credentials land on the same object held in
					// CommonUtils.TransparentProxy, so they stay on it for later calls.
					WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(settings.ProxyAuthUsername, settings.PlainTextProxyPassword);
				} else {
					// Clears credentials a previous call with stored credentials may have put on
					// the restored proxy object.
					WebRequest.DefaultWebProxy.Credentials = null;
				}
				return;
			}
			if (settings.ProxyUsageProfile != ProxyUsageProfile.puNoProxy) {
				// Proxy im Programm setzen
				WebProxy proxy = null;
				try {
					proxy = new WebProxy(settings.ProxyServerAddress, settings.ProxyPort);
					if (settings.ProxyUsageProfile == ProxyUsageProfile.puCustomSettings) {
						proxy.Credentials = new NetworkCredential {
							UserName = settings.ProxyAuthUsername,
							Password = settings.PlainTextProxyPassword,
						};
					}
				} catch (Exception ex) {
					// 20150701142945
					logger.Info("20150701142945");
					logger.Error(ex);
				}
				WebRequest.DefaultWebProxy = proxy;
			} else {
				// Default Proxy löschen
				WebRequest.DefaultWebProxy = null;
			}
		}

		/// <summary>
		/// Portrait shows the second list border under the map, with the map row twice the list
		/// row. Landscape shows the side list and lets the list row size to its content.
		/// </summary>
		private void DisplaySettingsChanged(object sender, EventArgs e) {
			if (CommonUtils.IsOrientationPortrait()) {
				this.bdBetriebe2.Visibility = System.Windows.Visibility.Visible;
				this.bdBetriebe.Visibility = System.Windows.Visibility.Collapsed;
				this.mcMap.Margin = new Thickness(10, 10, 10, 0);
				this.mapRow.Height = new GridLength(2, GridUnitType.Star);
				this.listRow.Height = new GridLength(1, GridUnitType.Star);
			} else {
				this.bdBetriebe.Visibility = System.Windows.Visibility.Visible;
				this.bdBetriebe2.Visibility = System.Windows.Visibility.Collapsed;
				this.mcMap.Margin = new Thickness(10, 10, 0, 10);
				this.mapRow.Height = new GridLength(1, GridUnitType.Star);
				this.listRow.Height = new GridLength(0, GridUnitType.Auto);
			}
		}

		/// <summary>
		/// After the CanContinueLoading gate, markers are built before the bounding box is fitted,
		/// and the cushion is reset so later BoundingBox clicks start from 0.1 again.
		/// </summary>
		private void BetriebMapView_OnLoaded(object sender, RoutedEventArgs e) {
			if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
				return;
			this.SetMapMarker();
			this.ShowAllBoundingBox(cushion);
			cushion = 0.1;
			this.betriebMap.LoadingError += MapOnLoadingError;
		}

		/// <summary>
		/// Rebuilds all Betrieb markers, then re-adds the selection marker via the selection
		/// handler. The current-position marker is only restored by CenterSelection.
		/// </summary>
		public void SetMapMarker() {
			imageLayer.Children.Clear();
			foreach (var betrieb in this.ViewModel.CurrentBetriebe) {
				// Both coordinates exactly 0 means no location, so the record is skipped; a record
				// with only one zero coordinate still gets a marker.
				if (betrieb.Laenge.Equals(0.0) && betrieb.Breite.Equals(0.0)) {
					continue;
				}
				// Tooltip text adds the next and last inspection due dates in the current
				// culture's short date format, each only when that termin exists.
				var info = $"Betrieb: {betrieb.Bezeichnung} ({betrieb.BetriebNr}) \nTelefon: {betrieb.Telefon}" + (betrieb.NaechsterKontrolltermin != null ? "\nNächste Kontrolle: " + betrieb.NaechsterKontrolltermin.FaelligBis.ToString("d") : "") + (betrieb.LetzterKontrolltermin != null ? "\nLetzte Kontrolle: " + betrieb.LetzterKontrolltermin.FaelligBis.ToString("d") : "");
				var mapMarker = new MapMarkerControl(betrieb.Breite, betrieb.Laenge, info, MapMarkerControl.MarkerType.Betrieb);
				if (imageLayer.Children.Contains(mapMarker)) {
					continue;
				}
				// The marker is handed DoIt and the record, so invoking DoIt selects this Betrieb
				// in the view model.
				mapMarker.DoIt = DoIt;
				mapMarker.AttachedObject = betrieb;
				this.AddOrUpdateMarker(mapMarker);
			}
			this.lvBetriebe_SelectionChanged(null, null);
		}

		/// <summary>
		/// Removing first lets an instance already on the layer be moved instead of added twice.
		/// The location and info change only when both coordinates are given; otherwise the
		/// marker's own coordinates are used.
		/// </summary>
		private void AddOrUpdateMarker(MapMarkerControl mapMarker, double? latitude = null, double? longitude = null, string info = null) {
			this.RemoveMapMarker(mapMarker);
			if (latitude != null && longitude != null) {
				mapMarker.SetLocation(latitude.Value, longitude.Value);
				mapMarker.SetInfo(info);
			}
			var location = new Location() {
				Latitude = mapMarker.Latitude,
				Longitude = mapMarker.Longitude
			};
			// Center anchors the middle of the marker on the coordinate.
			this.imageLayer.AddChild(mapMarker, location, PositionOrigin.Center);
		}

		private void RemoveMapMarker(MapMarkerControl mapMarker) {
			if (mapMarker == null) {
				return;
			}
			imageLayer.Children.Remove(mapMarker);
		}

		/// <summary>
		/// Raised on every animation frame; the coordinates are formatted with five decimals in
		/// invariant culture, so a dot is always the decimal separator.
		/// </summary>
		private void OnViewChangeOnFrameBetriebMap(object sender, MapEventArgs e) {
			var map = sender as Map;
			if (map != null) {
				var center = map.Center;
				this.txtLatitude.Text = string.Format(CultureInfo.InvariantCulture, "{0:F5}", center.Latitude);
				this.txtLongitude.Text = string.Format(CultureInfo.InvariantCulture, "{0:F5}", center.Longitude);
				this.txtZoom.Text = map.ZoomLevel.ToString();

				this.enableSliderEvent = false;
				this.zoomSlider.Value = map.ZoomLevel;
				this.enableSliderEvent = true;

				// On the first frame after a loading error, hides the control's own
				// LoadingErrorMessage and the offline hint, once only.
				if (this.isError && !this.isRemoved) {
					var loadingErrorMessage = map.FindVisualChild<LoadingErrorMessage>();
					if (loadingErrorMessage != null) {
						this.isRemoved = true;
						loadingErrorMessage.Visibility = System.Windows.Visibility.Collapsed;
						this.offlineHint.Visibility = System.Windows.Visibility.Collapsed;
					}
				}

				this.ZoomLevelCheck(map.ZoomLevel);
			}
		}

		/// <summary>
		/// Zoom bands: below 14 gives 0.7, 14 to 18 gives 1, above 18 gives 1.5. For example, 13.5
		/// gives 0.7, 18 gives 1, 18.2 gives 1.5. Markers are resized only when the band changes.
		/// </summary>
		private void ZoomLevelCheck(double newZoomLevel) {
			double markersizef = 1;
			if (newZoomLevel < 14) {
				markersizef = 0.7;
			} else if (newZoomLevel > 18) {
				markersizef = 1.5;
			}
			if (!markersizef.Equals(markersize)) {
				this.markersize = markersizef;
				this.SetMapMarkerSize(markersize);
			}
		}

		private void SetMapMarkerSize(double? factor = null) {
			// Matches the exact type only, so the selection and position markers are included
			// while they sit on the layer and are then resized again below.
			var lst = imageLayer.Children.Cast<object>().Where(obje => obje.GetType() == typeof(MapMarkerControl)).Select(obje => obje as MapMarkerControl).ToList();
			foreach (var mapMarkerControl in lst) {
				mapMarkerControl.SetSize(factor);
			}
			// A null factor yields 1; a factor of 0.7 yields 0.8. Both special markers are sized
			// even when off the layer, so they are already right when added.
			this.selectedBetriebMarker.SetSize(factor + 0.1 ?? 1);
			this.currentPositionMarker.SetSize(factor + 0.1 ?? 1);
		}

		private void MapOnLoadingError(object sender, LoadingErrorEventArgs e) {
			this.isError = true;
			if (this.isRemoved) {
				return;
			}
			this.offlineHint.Visibility = System.Windows.Visibility.Visible;
		}

		private void Zoom(object sender, RoutedPropertyChangedEventArgs<double> e) {
			if (!this.enableSliderEvent) {
				return;
			}
			// Reached only from user slider moves, because OnViewChangeOnFrameBetriebMap clears
			// the flag while it sets the slider.
			this.betriebMap.ZoomLevel = e.NewValue;
		}

		private void ChangeMapView(object sender, RoutedEventArgs e) {
			// The button Tag holds a location string and a zoom separated by a space; the view is
			// recentred on the parsed location at the current zoom level.
			var kvp = ((Button)sender).Tag.ToString().Split(' ');
			var center = (Location)this.locConverter.ConvertFrom(kvp[0]);
			var zoom = Convert.ToDouble(kvp[1]);
			this.betriebMap.SetView(center, this.betriebMap.ZoomLevel);
		}

		private void OnHyperlinkRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
			// Opens the link's URI with the shell's default handler.
			Process.Start(e.Uri.AbsoluteUri);
		}

		/// <summary>
		/// Also called from SetMapMarker with null arguments, so it must not use sender or e. A
		/// selected Betrieb without coordinates leaves the selection marker where it was.
		/// </summary>
		private void lvBetriebe_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			if (this.ViewModel.SelectedBetrieb == null) {
				// Betriebe wurden geladen und es wurde kein Betrieb selektiert => selektierten Marker entfernen
				this.RemoveMapMarker(this.selectedBetriebMarker);
				return;
			}
			if (this.ViewModel.SelectedBetrieb.Breite.Equals(0) && this.ViewModel.SelectedBetrieb.Laenge.Equals(0)) {
				return;
			}
			this.lvBetriebe.ScrollIntoView(this.ViewModel.SelectedBetrieb);
			this.lvBetriebe.Focus();
			var info = $"Betrieb: {this.ViewModel.SelectedBetrieb.Bezeichnung} ({this.ViewModel.SelectedBetrieb.BetriebNr}) \nTelefon: {this.ViewModel.SelectedBetrieb.Telefon}" + (this.ViewModel.SelectedBetrieb.NaechsterKontrolltermin != null ? "\nNächste Kontrolle: " + this.ViewModel.SelectedBetrieb.NaechsterKontrolltermin.FaelligBis.ToString("d") : "") + (this.ViewModel.SelectedBetrieb.LetzterKontrolltermin != null ? "\nLetzte Kontrolle: " + this.ViewModel.SelectedBetrieb.LetzterKontrolltermin.FaelligBis.ToString("d") : "");
			this.AddOrUpdateMarker(this.selectedBetriebMarker, this.ViewModel.SelectedBetrieb.Breite, this.ViewModel.SelectedBetrieb.Laenge, info);
		}

		private bool CenterSelectedBetrieb() {
			// Keeps the current zoom; returns false when there is no selection or its coordinates
			// are both 0.
			if (this.ViewModel.SelectedBetrieb != null && !(this.ViewModel.SelectedBetrieb.Breite.Equals(0) && this.ViewModel.SelectedBetrieb.Laenge.Equals(0))) {
				this.betriebMap.SetView(new Location(this.ViewModel.SelectedBetrieb.Breite, this.ViewModel.SelectedBetrieb.Laenge, 0), this.betriebMap.ZoomLevel);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false for an empty list. Example: Betriebe at 48.1/11.5 and 48.3/11.9 with
		/// cushion 0.2 give corners 48.5/12.1 and 47.9/11.3, and these outer corners decide the
		/// fitted rectangle.
		/// </summary>
		private bool ShowAllBoundingBox(double mapCushion = 1) {
			if (!this.ViewModel.CurrentBetriebe.Any()) {
				return false;
			}
			double maxLon = double.MinValue;
			double maxLat = double.MinValue;
			double minLon = double.MaxValue;
			double minLat = double.MaxValue;
			foreach (var betrieb in this.ViewModel.CurrentBetriebe.Where(betrieb => !betrieb.Breite.Equals(0) || !betrieb.Laenge.Equals(0))) {
				if (betrieb.Laenge > maxLon) {
					maxLon = betrieb.Laenge;
				}
				if (betrieb.Laenge < minLon) {
					minLon = betrieb.Laenge;
				}
				if (betrieb.Breite > maxLat) {
					maxLat = betrieb.Breite;
				}
				if (betrieb.Breite < minLat) {
					minLat = betrieb.Breite;
				}
			}

			// The current position widens the box too, so it stays visible together with all
			// Betriebe.
			if (this.ViewModel.CurrentPosition != null) {
				if (this.ViewModel.CurrentPosition.Laenge > maxLon) {
					maxLon = this.ViewModel.CurrentPosition.Laenge;
				}
				if (this.ViewModel.CurrentPosition.Laenge < minLon) {
					minLon = this.ViewModel.CurrentPosition.Laenge;
				}
				if (this.ViewModel.CurrentPosition.Breite > maxLat) {
					maxLat = this.ViewModel.CurrentPosition.Breite;
				}
				if (this.ViewModel.CurrentPosition.Breite < minLat) {
					minLat = this.ViewModel.CurrentPosition.Breite;
				}
			}
			var locs = this.ViewModel.CurrentBetriebe.Where(betrieb => !betrieb.Breite.Equals(0) || !betrieb.Laenge.Equals(0)).Select(betrieb => new Location(betrieb.Breite, betrieb.Laenge)).ToList();
			if (this.ViewModel.CurrentPosition != null) {
				locs.Add(new Location(this.ViewModel.CurrentPosition.Breite, this.ViewModel.CurrentPosition.Laenge));
			}
			var ur = new Location {
				Latitude = maxLat + mapCushion,
				Longitude = maxLon + mapCushion,
			};
			locs.Add(ur);
			var ll = new Location {
				Latitude = minLat - mapCushion,
				Longitude = minLon - mapCushion,
			};
			locs.Add(ll);
			this.betriebMap.SetView(new LocationRect(locs));
			return true;
		}

		private void HandleItemsDoubleClick(object sender, MouseButtonEventArgs e) {
			this.CenterSelectedBetrieb();
		}

		private void ItemKeyUp(object sender, KeyEventArgs e) {

		}

		/// <summary>
		/// Without a position, the position marker is removed and the failure icon is shown.
		/// Otherwise the marker is placed with localized text, and the map recentres only while
		/// CenterSelection is on.
		/// </summary>
		public void CenterSelection() {
			if (this.ViewModel.CurrentPosition == null) {
				this.RemoveMapMarker(this.currentPositionMarker);
				this.iPositionFail.Visibility = System.Windows.Visibility.Visible;
				return;
			}
			this.iPositionFail.Visibility = System.Windows.Visibility.Collapsed;
			this.AddOrUpdateMarker(this.currentPositionMarker, this.ViewModel.CurrentPosition.Breite, this.ViewModel.CurrentPosition.Laenge, new LocTextExtension(DICTIONARY, "AktuellePosition").ResolveValue());
			if (this.ViewModel.CenterSelection) {
				this.betriebMap.SetView(new Location(this.ViewModel.CurrentPosition.Breite, this.ViewModel.CurrentPosition.Laenge, 0), this.betriebMap.ZoomLevel);
			}
		}

		private void DoIt(MapMarkerControl sender) {
			// The as-cast yields null for a non-Betrieb attached object, which clears the
			// selection.
			var betrieb = sender.AttachedObject as Betrieb;
			this.ViewModel.SelectedBetrieb = betrieb;
		}
		/// <summary>
		/// A press centres on the current position, or on the selected Betrieb when there is none.
		/// A double click also toggles CenterSelection, after its presses have already centred the
		/// map.
		/// </summary>
		private void CenterPositionPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			if (this.ViewModel.CurrentPosition != null) {
				this.betriebMap.SetView(new Location(this.ViewModel.CurrentPosition.Breite, this.ViewModel.CurrentPosition.Laenge, 0), this.betriebMap.ZoomLevel);
			} else if (this.ViewModel.SelectedBetrieb != null && !(this.ViewModel.SelectedBetrieb.Breite.Equals(0) && this.ViewModel.SelectedBetrieb.Laenge.Equals(0))) {
				this.betriebMap.SetView(new Location(this.ViewModel.SelectedBetrieb.Breite, this.ViewModel.SelectedBetrieb.Laenge), this.betriebMap.ZoomLevel);
			}
			if (e.ClickCount >= 2) {
				this.ViewModel.CenterSelection = !this.ViewModel.CenterSelection;
			}
		}

		private void BoundingBox(object sender, MouseButtonEventArgs e) {
			// Shown cushions per click: 0.2, 0.4, 0.8, 1.6. After 1.6 it resets to 0.1, so the
			// next click shows 0.2 again.
			this.cushion += this.cushion;
			this.ShowAllBoundingBox(cushion);
			if (cushion > 0.8) {
				cushion = 0.1;
			}
		}

		private void SwitchViewPreviewMouseDown(object sender, MouseButtonEventArgs e) {
			// Mode is identified by its type name. Road switches to aerial with labels and aerial
			// switches back to road, each swapping which icon is visible; any other mode is left
			// unchanged.
			if (this.betriebMap.Mode.ToString() == "Microsoft.Maps.MapControl.WPF.RoadMode") {
				this.betriebMap.Mode = new AerialMode(true);
				this.showAerial.Visibility = System.Windows.Visibility.Visible;
				this.showSatellite.Visibility = System.Windows.Visibility.Collapsed;
			} else if (this.betriebMap.Mode.ToString() == "Microsoft.Maps.MapControl.WPF.AerialMode") {
				this.betriebMap.Mode = new RoadMode();
				this.showSatellite.Visibility = System.Windows.Visibility.Visible;
				this.showAerial.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Explicit IView implementation forwarding to the element's own DataContext.
		/// </summary>
		object IView.DataContext {
			get { return DataContext; }
			set { DataContext = value; }
		}
	}
}
