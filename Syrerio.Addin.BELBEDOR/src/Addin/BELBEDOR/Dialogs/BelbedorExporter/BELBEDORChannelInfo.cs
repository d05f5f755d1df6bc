/*
 * Backs one row of the exporter's channel grid: the user picks a viewpoint, channel, subscription
 * and package, and the row checks that choice and exposes WPF visibility values for binding.
 * Choices cascade: Channel decides AvailableSubscriptions, Subscription decides AvailablePackages
 * and re-picks Package, and each setter raises change notifications and reruns UpdateValidation so
 * the warning and error icons refresh. Option lists and upgrade history come from the shared
 * static BELBEDORProjectData. A separate constructor makes a placeholder add row, which skips
 * validation and shows only the add control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Syrerio.Addin.BELBEDOR.Plugin.Subscriptions;
using Syrerio.Addin.BELBEDOR.DigitalThread.Helper;
using Syrerio.Genesys.Client;
using BELBEDOR.Core;
using Syrerio.Addin.BELBEDOR.Resources;
using System.Windows;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Helpers;

namespace Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter
{
    public class BELBEDORChannelInfo : INotifyPropertyChanged
    {
        private Channel _Channel;
        private BELBEDORSubscription _Subscription;
        private BELBEDORPackageEntity _Package;
        /// <summary>
        /// Override flag: when true, CanUpgrade reports true whatever the upgrade history says.
        /// </summary>
        private bool _CanUpgrade;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsAddRow { get; private set; }

        public bool IsExport { get; private set; }

        public bool IsSelected { get; set; }

        public string SubscriptionName
        {
            get => ResolveSubscriptionName();
        }

        public string SubscriptionId
        {
            get => ResolveSubscriptionId();
        }

        public string InitialSubscriptionId
        {
            get => ResolveInitialSubscriptionId();
        }

        public string PackageName
        {
            get => Package?.Name ?? string.Empty;
        }

        public IViewpoint Viewpoint { get; private set; }

        public string ChannelName
        {
            get => _Channel?.Name ?? string.Empty;
        }

        public string ViewpointName
        {
            get => Viewpoint?.Name ?? string.Empty;
        }

        /// <summary>
        /// Null or empty means no error; ErrorValidation returns an empty string when every check
        /// passes, which hides the error icon.
        /// </summary>
        public string ErrorTooltip { get; set; } = null;

        public string WarningTooltip { get; set; } = null;

        public bool WarningVisible
        {
            get
            {
                return !string.IsNullOrEmpty(WarningTooltip);
            }
        }

        public bool ErrorVisible
        {
            get
            {
                return !string.IsNullOrEmpty(ErrorTooltip);
            }
        }

        public Visibility IsSelectionVisible
        {
            get => !IsAddRow && !ErrorVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility AddRowVisibility
        {
            get => IsAddRow ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility ComboVisibility
        {
            get => !IsAddRow ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility SubscriptionComboVisibility
        {
            get => !IsAddRow && !IsDefaultAuthoritative ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility SubscriptionLabelVisibility
        {
            get => !IsAddRow && IsDefaultAuthoritative ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility UpgradeButtonVisibility
        {
            get => IsAddRow ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// True when the channel offers exactly one subscription and that one is authoritative, in
        /// which case a label replaces the subscription combo. With no channel the list holds one
        /// default-constructed subscription, so the result rests on that object's IsAuthoritative.
        /// </summary>
        private bool IsDefaultAuthoritative
        {
            get => AvailableSubscriptions.Count == 1 && AvailableSubscriptions.First().IsAuthoritative;
        }

        public List<Channel> AvailableChannels
        {
            get
            {
                // With no viewpoint this empty list is returned; otherwise the result comes from
                // the per-viewpoint lookup.
                List<Channel> chans = new List<Channel>();
                if (null != Viewpoint)
                {
                    BELBEDORProjectData.ViewpointChannels.TryGetValue(Viewpoint, out chans);
                }
                return chans;
            }
        }

        public List<BELBEDORSubscription> AvailableSubscriptions
        {
            get
            {
                // Without a channel this returns a one-item list holding a new default
                // subscription rather than an empty list, so Count is 1 for
                // IsDefaultAuthoritative.
                return (null != _Channel) ? BELBEDORProjectData.SubscriptionsPerChannel[Channel] : new List<BELBEDORSubscription>() { new BELBEDORSubscription() };
            }
        }

        public List<BELBEDORPackageEntity> AvailablePackages
        {
            get
            {
                // An authoritative subscription offers the non-DT packages; any other
                // subscription, or none, gets a new list copied from DTPackages.
                if (Subscription?.IsAuthoritative == true)
                {
                    return BELBEDORProjectData.NonDTPackages;
                }
                var authPackages = new List<BELBEDORPackageEntity>();
                var nonAuthPackages = BELBEDORProjectData.DTPackages;
                return authPackages.Concat(nonAuthPackages).ToList();
            }
        }

        public BELBEDORSubscription Subscription
        {
            get
            {
                // Lazy default: the first authoritative subscription of the current channel; if
                // none exists the field stays null and the lookup repeats on the next read.
                if (_Subscription == null)
                {
                    _Subscription = AvailableSubscriptions.Where(s => s.IsAuthoritative).FirstOrDefault();
                }
                return _Subscription;
            }
            set
            {
                _Subscription = value;
                // Package choices depend on Subscription, so AvailablePackages and CanUpgrade
                // listeners are told first; UpdateSelectedPackage then replaces any earlier
                // package with a default for the new subscription.
                OnPropertyChanged("AvailablePackages");
                OnPropertyChanged("CanUpgrade");
                UpdateValidation();
                UpdateSelectedPackage();
            }
        }

        public Channel Channel
        {
            get => _Channel;
            set
            {
                // Changing the channel does not reset _Subscription, so a subscription chosen
                // under the previous channel stays until Subscription is set again.
                _Channel = value;
                OnPropertyChanged("AvailableSubscriptions");
                OnPropertyChanged("SubscriptionLabelVisibility");
                OnPropertyChanged("SubscriptionComboVisibility");
                UpdateValidation();
            }
        }

        public BELBEDORPackageEntity Package
        {
            get
            {
                // Lazy default: the first package that is not a Genesys package; after an explicit
                // null is set, the next read picks this default again.
                if (_Package == null)
                {
                    _Package = AvailablePackages.Where(p => !p.IsGenesysPackage).FirstOrDefault();
                }
                return _Package;
            }
            set
            {
                _Package = value;
                OnPropertyChanged("Package");
                UpdateValidation();
            }
        }

        public bool CanUpgrade
        {
            // The key has the form channel::subscription::projectId, so channel A, subscription S
            // and project 42 give A::S::42; the row can upgrade unless that key is already
            // recorded, or whenever the override flag is set.
            get => _CanUpgrade || (Subscription != null && !BELBEDORProjectData.UpgradedChannels.Contains(ChannelName + "::" + SubscriptionName + "::" + BELBEDORProjectData.Project.Id));
            set
            {
                _CanUpgrade = value;
                OnPropertyChanged("CanUpgrade");
            }
        }

        public BELBEDORChannelInfo(IViewpoint viewpoint, bool isExport, bool isSelected = true)
        {
            Viewpoint = viewpoint;
            IsSelected = isSelected;
            IsExport = isExport;
            UpdateValidation();
        }

        /// <summary>
        /// Rebuilds a row from a saved selection by matching names and ids. Channel must be set
        /// before Subscription because the subscription lookup is keyed by Channel, and Package
        /// comes last so it overrides the default the Subscription setter picked. An unmatched
        /// package id stores null, and Package then falls back to its lazy default on the next
        /// read.
        /// </summary>
        public BELBEDORChannelInfo(BELBEDORSelectedChannel chan, bool isExport)
        {
            Viewpoint = BELBEDORProjectData.Project.GetViewpoint(chan.ViewpointId);
            Channel = BELBEDORProjectData.Channels.Where(c => c.Name.Equals(chan.ChannelName)).FirstOrDefault();
            if (null != Channel)
            {
                Subscription = BELBEDORProjectData.SubscriptionsPerChannel[Channel].Where(s => s.Name.Equals(chan.SubscriptionName)).FirstOrDefault();
            }
            Package = BELBEDORProjectData.DTPackages.Where(p => null != p.Entity && p.Entity.Id.Equals(chan.PackageId)).FirstOrDefault();
            IsSelected = true;
            IsExport = isExport;
            UpdateValidation();
        }

        /// <summary>
        /// The object initializer runs after the constructor in the listed order, so Package, set
        /// after Subscription, keeps the source's package instead of the re-picked default. Copying
        /// the computed CanUpgrade into the override flag keeps a copy of an upgradeable row
        /// upgradeable even if the history changes later.
        /// </summary>
        public static BELBEDORChannelInfo Copy(BELBEDORChannelInfo selChan)
        {
            return new BELBEDORChannelInfo(selChan.Viewpoint, selChan.IsExport)
            {
                Subscription = selChan.Subscription,
                Channel = selChan.Channel,
                Package = selChan.Package,
                IsSelected = selChan.IsSelected,
                CanUpgrade = selChan.CanUpgrade,
            };
        }

        /// <summary>
        /// Placeholder add row: no viewpoint, channel or validation, so both tooltips stay null.
        /// </summary>
        public BELBEDORChannelInfo(bool isExport)
        {
            IsExport = isExport;
            IsAddRow = true;
        }

        public void UpdateValidation()
        {
            // Add rows keep their tooltips as they are, but the notifications below still fire so
            // bound visibility refreshes.
            if (!IsAddRow)
            {
                WarningTooltip = WarningValidation();
                ErrorTooltip = ErrorValidation();
            }

            OnPropertyChanged("WarningTooltip");
            OnPropertyChanged("ErrorTooltip");
            OnPropertyChanged("WarningVisible");
            OnPropertyChanged("ErrorVisible");
            OnPropertyChanged("IsSelectionVisible");
        }

        private string ErrorValidation()
        {
            // Each check appends its message or nothing, with no separator between messages; the
            // package check applies only to exports.
            StringBuilder error = new StringBuilder();

            error.Append(null == Channel ? ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_ChooseChannel_Error : string.Empty);
            error.Append(null == Viewpoint ? ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_NoValidViewpoint_Error : string.Empty);
            if (IsExport)
            {
                error.Append(null == Package ? ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_SelectPackage_Error : string.Empty);
            }

            return error.ToString();
        }

        private string WarningValidation()
        {
            StringBuilder warning = new StringBuilder();
            // Warns when a subscription is set but there is no package or the package has no
            // Entity.
            warning.Append(null == Package?.Entity && null != Subscription ? ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_SubscriptionCreate_Warning : string.Empty);
            return warning.ToString();
        }

        /// <summary>
        /// Reads the backing field rather than the Subscription property, so it never triggers the
        /// lazy default; with no stored subscription it returns the literal Authoritative.
        /// </summary>
        private string ResolveSubscriptionName()
        {
            string subToReturn = string.Empty;
            if (null != _Subscription)
            {
                subToReturn = _Subscription.Name;
            }
            else
            {
                return "Authoritative";
            }
            return subToReturn;
        }

        private string ResolveSubscriptionId()
        {
            string subToReturn = string.Empty;
            if (null != _Subscription)
            {
                subToReturn = _Subscription.PartitionId;
            }
            return subToReturn;
        }

        private string ResolveInitialSubscriptionId()
        {
            string subToReturn = string.Empty;
            if (null != _Subscription)
            {
                // Joined with a dot: origin partition P and entity set E give P.E; empty when no
                // subscription is stored.
                subToReturn = _Subscription.OriginPartitionName + "." + _Subscription.OriginEntitySetName;
            }
            return subToReturn;
        }

        /// <summary>
        /// Acts only when a subscription exists; prefers the first Genesys package in
        /// AvailablePackages and otherwise takes the first non-Genesys one, which may be null.
        /// </summary>
        private void UpdateSelectedPackage()
        {
            if (Subscription != null)
            {
                var defaultPackage = AvailablePackages.Where(p => p.IsGenesysPackage).FirstOrDefault();
                if (null != defaultPackage)
                {
                    Package = defaultPackage;
                }
                else
                {
                    Package = AvailablePackages.Where(p => !p.IsGenesysPackage).FirstOrDefault();
                }
            }
        }

        private void OnPropertyChanged(string prop)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
