/*
 * Holds one machine's status report (power state, serial numbers, machine identifier, type,
 * battery and location) as an object Newtonsoft.Json can map to and from JSON, and raises a change
 * event when a mapped property gets a new value. Each mapped property is backed by a private
 * field. Its setter compares the incoming value with the stored one and returns early when they
 * are equal; otherwise it stores the value and calls OnPropertyChanged with the property's own
 * name. The JsonProperty attributes set the wire names, several of which differ from the C# names.
 */
using System.ComponentModel;
using System;
using System.Management;
using Newtonsoft.Json;

namespace SharedGarveraEntity.Entity {
    public class MachineStatusEntity
    {
        /// <summary>
        /// Auto-property with no attribute, so its JSON key is messageUuid as written, and setting
        /// it raises no event.
        /// </summary>
        public string messageUuid { get; set; }

        
        /// <summary>
        /// Backing fields, changed only through the matching setters so that each real change
        /// raises PropertyChanged.
        /// </summary>
        private bool powerStatusKey;
        private string shippingSerialNumber;
        private string notebookSerialNumber;
        private string motherboardSerialNumber;
        private string machineUuid;
        private string machineTypeKey;
        private string batteryRemain;
        private string locationKey;

        [JsonProperty(PropertyName = "powerStatusKey")]
        public Boolean PowerStatusKey
        {
            get
            {
                return powerStatusKey;
            }

            set
            {
                // Equality guard: assigning the stored value again raises no event, so setting
                // true twice in a row fires only once.
                if (powerStatusKey == value) {
                    return;
                }
                powerStatusKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PowerStatusKey"));
            }
        }

        [JsonProperty(PropertyName = "shippingSn")]
        public string ShippingSerialNumber
        {
            get
            {
                return shippingSerialNumber;
            }

            set
            {
                // String == compares content, so an equal string held in a different instance
                // raises no event; null to null is skipped too, but null to "" counts as a change.
                if (shippingSerialNumber == value)
                {
                    return;
                }
                shippingSerialNumber = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ShippingSerialNumber"));
            }
        }

        /// <summary>
        /// Wire name fgSn differs from the C# name, so renaming the attribute changes the JSON
        /// contract.
        /// </summary>
        [JsonProperty(PropertyName = "fgSn")]
        public string NotebookSerialNumber
        {
            get
            {
                return notebookSerialNumber;
            }

            set
            {
                if (notebookSerialNumber == value)
                {
                    return;
                }
                notebookSerialNumber = value;
                OnPropertyChanged(new PropertyChangedEventArgs("NotebookSerialNumber"));
            }
        }

        [JsonProperty(PropertyName = "mbSn")]
        public string MotherboardSerialNumber
        {
            get
            {
                return motherboardSerialNumber;
            }

            set
            {
                if (motherboardSerialNumber == value)
                {
                    return;
                }
                motherboardSerialNumber = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MotherboardSerialNumber"));
            }
        }

        /// <summary>
        /// Serialized as testUnitUuid, not MachineUuid.
        /// </summary>
        [JsonProperty(PropertyName = "testUnitUuid")]
        public string MachineUuid
        {
            get
            {
                return machineUuid;
            }

            set
            {
                if (machineUuid == value)
                {
                    return;
                }
                machineUuid = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MachineUuid"));
            }
        }

        [JsonProperty(PropertyName = "testUnitTypeKey")]
        public string MachineTypeKey
        {
            get
            {
                return machineTypeKey;
            }

            set
            {
                if (machineTypeKey == value)
                {
                    return;
                }
                machineTypeKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MachineTypeKey"));
            }
        }

        /// <summary>
        /// Battery level is kept as text; the setter does no range or format check.
        /// </summary>
        [JsonProperty(PropertyName = "batteryRemain")]
        public string BatteryRemain
        {
            get
            {
                return batteryRemain;
            }

            set
            {
                if (batteryRemain == value)
                {
                    return;
                }
                batteryRemain = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BatteryRemain"));
            }
        }

        [JsonProperty(PropertyName = "locationKey")]
        public string LocationKey
        {
            get
            {
                return locationKey;
            }

            set
            {
                if (locationKey == value)
                {
                    return;
                }
                locationKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LocationKey"));
            }
        }
        //Wlan Ip
        public string WLanIP { get; set; }
        /// <summary>
        /// WLanIP and WifiIP have no JsonProperty, so their C# names are the JSON keys, and setting
        /// them raises no event.
        /// </summary>
        public string WifiIP { get; set; }

        /// <summary>
        /// Raised after the field has been updated, with the property name in the event args.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The local copy plus ?. means nothing is invoked when no handler is attached.
            var handler = PropertyChanged;
            handler?.Invoke(this, eventArgs);
        }

    }
}
