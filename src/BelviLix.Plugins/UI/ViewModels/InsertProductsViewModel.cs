/*
 * Builds the rows of the product insert dialog. InsertProductsViewModel turns either a plain
 * product list or a space project's placed instances into ProductModel rows and decides which
 * optional columns show. Each ProductModel is a two-way adapter over a placed ProductInstance or,
 * when there is none, the selected variant of its AirDevice, so every edit in the grid lands on
 * that object. Reading a row's system lists can also fill in default selections, so the grid's
 * reads change the underlying data. The system and piping lists given to the constructor are
 * shared by reference across all rows.
 */
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.Spaces;
using BelviLix.Plugins.Models.Ventilation;
using BelviLix.Plugins.UI.Properties;
using System.Collections.Generic;
using System.Linq;

namespace BelviLix.Plugins.UI.ViewModels
{
    public class InsertProductsViewModel
    {
        /// <summary>
        /// Initialised here so FillProductModels, called from both constructors, can add to it.
        /// </summary>
        public List<ProductModel> ProductModels { get; set; } = new List<ProductModel>();

        /// <summary>
        /// Used without spaces: Spaces stays null, so FillProductModels makes one row per product
        /// and the return system columns stay hidden.
        /// </summary>
        public InsertProductsViewModel(List<AirDevice> products, List<BelviLixProjectSystem> systems, List<BelviLixProjectSystem> pipingSystems, bool isAutoCad = true)
        {
            Products = products;
            FillProductModels(systems, pipingSystems);
            VisibilityRoomColumns = false;
            VisibilityBeamColumns = products.Exists(prod => prod.Class == "CoolingBeamType");
            IsAutoCad = isAutoCad;
        }

        /// <summary>
        /// Spaces and Products are set before FillProductModels, which builds per-instance rows
        /// only when both are non-empty; with no spaces but some products it falls back to one row
        /// per product.
        /// </summary>
        public InsertProductsViewModel(SpaceProject spaceProject, List<BelviLixProjectSystem> systems, List<BelviLixProjectSystem> pipingSystems = null, bool isAutoCad = true)
        {
            Spaces = spaceProject.SpaceList;
            Products = spaceProject.AirDevices;
            FillProductModels(systems, pipingSystems);
            VisibilityRoomColumns = true;
            VisibilityBeamColumns = spaceProject.AirDevices.Exists(prod => prod.Class == "CoolingBeamType");
            IsAutoCad = isAutoCad;
            if (pipingSystems != null)
            {
                VisibilityRetSysColumns = pipingSystems.Exists(sys => sys.SystemTypeID == MagiDefines.EWA_SystemType.SE_COOLING_RETURN);
            }
            else
            {
                VisibilityRetSysColumns = false;
            }
        }

        public List<AirDevice> Products { get; set; }
        public Spaces Spaces { get; set; }
        public bool VisibilityRoomColumns { get; set; }
        public bool VisibilityBeamColumns { get; set; }
        public bool VisibilityRetSysColumns { get; set; }
        public bool IsAutoCad { get; set; }

        /// <summary>
        /// Fills ProductModels once per constructor call; with no products nothing is added, even
        /// if the spaces hold instances.
        /// </summary>
        private void FillProductModels(List<BelviLixProjectSystem> systems, List<BelviLixProjectSystem> pipingSystems)
        {
            if (Spaces?.Count > 0 && Products?.Count > 0)
            {
                // One row per placed instance across all spaces, in space order.
                foreach (ProductInstance instance in Spaces.SelectMany(space => space.ProductInstances))
                {
                    ProductModel model = new ProductModel();
                    // An instance matches only a product whose ID equals the family ID and which
                    // has a variant with the instance's variant ID. Otherwise the row keeps just a
                    // message in ProductCode and has no Instance or Product, so its getters fall
                    // back to defaults.
                    AirDevice prod = Products.Find(p => p.ID.Equals(instance.FamilyId) && p.Variants.Any(v => v.ID == instance.VariantId));
                    if (prod == null)
                    {
                        model.ProductCode = "Product does not exists.";
                        ProductModels.Add(model);
                        continue;
                    }
                    model.Instance = instance;
                    model.Product = prod;
                    model.ProductCode = prod.GetAirDeviceProductCodeAll();
                    model.VariantCode = prod.GetSelectedVariantProductCodeAll();
                    model.SpaceName = GetSpaceName(instance);
                    // Every row gets the same list objects, not copies.
                    model.Systems = systems;
                    // Without piping systems the row keeps the empty PipingSystems list from its
                    // initializer.
                    if (pipingSystems != null)
                    {
                        model.PipingSystems = pipingSystems;
                    }
                    // Fire and flow dampers take no system: the combo is disabled, and
                    // SystemsByType offers them only the blank entry.
                    if (prod.Class == "dFireDamperType" || prod.Class == "dFlowDamperType")
                    {
                        model.SystemsComboEnabled = false;
                    }
                    else
                    {
                        model.SystemsComboEnabled = true;
                    }
                    // Any other operation value leaves OperationType null.
                    switch (instance.Operation)
                    {
                        case ProductInstance.OperationType.INSERT:
                            model.OperationType = Resources.InsertText;
                            break;
                        case ProductInstance.OperationType.UPDATE:
                            model.OperationType = Resources.UpdateText;
                            break;
                        case ProductInstance.OperationType.DELETE:
                            model.OperationType = Resources.DeleteText;
                            break;
                    }
                    // Writes through to the instance, so every matched instance starts with its
                    // operation marked as wanted.
                    model.OperationWanted = true;
                    ProductModels.Add(model);
                }
            }
            else if (Products?.Count > 0)
            {
                // One row per product with no instance, so every column reads and writes the
                // product's selected variant.
                foreach (AirDevice prod in Products)
                {
                    ProductModel model = new ProductModel();
                    model.Product = prod;
                    model.ProductCode = prod.GetAirDeviceProductCodeAll();
                    model.VariantCode = prod.GetSelectedVariantProductCodeAll();
                    model.Airflow = prod.Variants[prod.GetSelectedVariantIndex()].AirFlow;
                    model.Systems = systems;
                    if (pipingSystems != null)
                    {
                        model.PipingSystems = pipingSystems;
                    }
                    if (prod.Class == "dFireDamperType" || prod.Class == "dFlowDamperType")
                    {
                        model.SystemsComboEnabled = false;
                    }
                    else
                    {
                        model.SystemsComboEnabled = true;
                    }
                    ProductModels.Add(model);
                }
            }
        }

        /// <summary>
        /// Returns the name of the space holding this exact instance object, or null when none
        /// does; SingleOrDefault throws if the same instance sits in two spaces.
        /// </summary>
        private string GetSpaceName(ProductInstance instance)
        {
            return Spaces?.Where(s => s.ProductInstances.Any(inst => inst == instance))?.SingleOrDefault()?.Name;
        }
    }

    /// <summary>
    /// Each property reads from Instance when one is set and otherwise from the Product's currently
    /// selected variant. Getters tolerate a row with neither, but the setters that fall back to
    /// Product throw on such a row.
    /// </summary>
    public class ProductModel
    {
        public ProductInstance Instance { get; set; }
        public AirDevice Product { get; set; }
        public string ProductCode { get; set; }
        public string VariantCode { get; set; }
        public string SpaceName { get; set; }
        public string OperationType { get; set; }
        /// <summary>
        /// Kept on the instance; a row without one always reads false and ignores writes.
        /// </summary>
        public bool OperationWanted
        {
            get
            {
                return Instance?.CanExecuteOperation ?? false;
            }
            set
            {
                if (Instance != null)
                {
                    Instance.CanExecuteOperation = value;
                }
            }
        }
        public float Airflow
        {
            get
            {
                // Only an AirDeviceInstance carries its own airflow, stored as a double and
                // narrowed to float; any other instance type falls back to the product variant.
                if (Instance is AirDeviceInstance)
                {
                    return (float)((AirDeviceInstance)Instance).AirFlow;
                }
                return Product?.Variants[Product.GetSelectedVariantIndex()].AirFlow ?? 0;
            }
            set
            {
                if (Instance is AirDeviceInstance)
                {
                    ((AirDeviceInstance)Instance).AirFlow = value;
                    return;
                }
                Product.Variants[Product.GetSelectedVariantIndex()].AirFlow = value;
            }
        }
        public string UserCode
        {
            get
            {
                // Any instance, whatever its type, takes precedence over the variant's user code.
                if (Instance != null)
                {
                    return Instance.UserCode;
                }
                return Product?.Variants[Product.GetSelectedVariantIndex()].UserCode;
            }
            set
            {
                if (Instance != null)
                {
                    Instance.UserCode = value;
                    return;
                }
                Product.Variants[Product.GetSelectedVariantIndex()].UserCode = value;
            }
        }
        public double CoolingPower
        {
            get
            {
                // Values come from a ClimateBeamInstance first, then from a ClimateBeamVariant as
                // the selected variant; anything else reads 0, which makes IsCoolingDevice false.
                if (Instance is ClimateBeamInstance)
                {
                    return ((ClimateBeamInstance)Instance).CoolingPower;
                }
                if (Product?.Variants[Product.GetSelectedVariantIndex()] is ClimateBeamVariant)
                {
                    return ((ClimateBeamVariant)Product.Variants[Product.GetSelectedVariantIndex()]).CoolingPower;
                }
                return 0.0;
            }
            set
            {
                if (Instance is ClimateBeamInstance)
                {
                    ((ClimateBeamInstance)Instance).CoolingPower = value;
                    return;
                }
                // When there is neither a beam instance nor a beam variant, the value is dropped.
                if (Product.Variants[Product.GetSelectedVariantIndex()] is ClimateBeamVariant)
                {
                    ((ClimateBeamVariant)Product.Variants[Product.GetSelectedVariantIndex()]).CoolingPower = value;
                    return;
                }
            }
        }
        public double HeatingPower
        {
            get
            {
                if (Instance is ClimateBeamInstance)
                {
                    return ((ClimateBeamInstance)Instance).HeatingPower;
                }
                if (Product?.Variants[Product.GetSelectedVariantIndex()] is ClimateBeamVariant)
                {
                    return ((ClimateBeamVariant)Product.Variants[Product.GetSelectedVariantIndex()]).HeatingPower;
                }
                return 0.0;
            }
            set
            {
                if (Instance is ClimateBeamInstance)
                {
                    ((ClimateBeamInstance)Instance).HeatingPower = value;
                    return;
                }
                if (Product.Variants[Product.GetSelectedVariantIndex()] is ClimateBeamVariant)
                {
                    ((ClimateBeamVariant)Product.Variants[Product.GetSelectedVariantIndex()]).HeatingPower = value;
                    return;
                }
            }
        }

        public float HeightLevel
        {
            get
            {
                if (Instance != null)
                {
                    // The instance Z is stored as value / 1000, so it is scaled back here; the
                    // column is read-only for instances, see HeightLevelReadOnly.
                    return (float)Instance.Position.Z * 1000f;
                }
                return Product?.Variants[Product.GetSelectedVariantIndex()].Offset ?? 0;
            }
            set
            {
                if (Instance != null)
                {
                    // Keeps X and Y and stores the height divided by 1000, so 2500 becomes Z 2.5
                    // and reads back as 2500.
                    Instance.Position = new System.Windows.Media.Media3D.Point3D(Instance.Position.X, Instance.Position.Y, value / 1000f);
                    return;
                }
                // Without an instance the height is the variant's Offset, taken as is.
                Product.Variants[Product.GetSelectedVariantIndex()].Offset = value;
            }
        }
        /// <summary>
        /// Same list for every row; SystemsByType and SelectedSystem search it, so it must be set
        /// before they are read.
        /// </summary>
        public List<BelviLixProjectSystem> Systems { get; set; }

        /// <summary>
        /// Maps the product class to a system type and offers the matching systems plus a blank
        /// entry with empty ID and unknown type. Classes not listed keep SE_UNKNOWN and so list the
        /// systems of unknown type.
        /// </summary>
        public List<BelviLixProjectSystem> SystemsByType
        {
            get
            {
                MagiDefines.EWA_SystemType sysType = MagiDefines.EWA_SystemType.SE_UNKNOWN;

                switch (Product?.Class)
                {
                    case "dSupplyType":
                        sysType = MagiDefines.EWA_SystemType.SE_SUPPLY;
                        break;
                    case "dExtractType":
                        sysType = MagiDefines.EWA_SystemType.SE_EXTRACT;
                        break;
                    case "dExhaustType":
                        sysType = MagiDefines.EWA_SystemType.SE_EXHAUST;
                        break;
                    case "dOutdoorType":
                        sysType = MagiDefines.EWA_SystemType.SE_OUTDOOR;
                        break;
                    case "CoolingBeamType":
                        var systems = Systems.FindAll(sys =>
                            sys.SystemTypeID == MagiDefines.EWA_SystemType.SE_SUPPLY ||
                            sys.SystemTypeID == MagiDefines.EWA_SystemType.SE_EXTRACT);
                        // FindAll gives a new list, so adding the blank entry leaves Systems
                        // untouched; unlike the general path, this case picks no default
                        // SelectedSystem.
                        systems.Add(new BelviLixProjectSystem(System.String.Empty, System.String.Empty, MagiDefines.EWA_SystemType.SE_UNKNOWN, System.String.Empty));
                        return systems;
                    // The placeholder row of an unknown product takes no system either.
                    case null:
                    case "dFireDamperType":
                    case "dFlowDamperType":
                        return new List<BelviLixProjectSystem>() { new BelviLixProjectSystem(System.String.Empty, System.String.Empty, MagiDefines.EWA_SystemType.SE_UNKNOWN, System.String.Empty) };
                }

                var syss = Systems.FindAll(system => system.SystemTypeID == sysType);
                syss.Add(new BelviLixProjectSystem(System.String.Empty, System.String.Empty, MagiDefines.EWA_SystemType.SE_UNKNOWN, System.String.Empty));
                // When nothing is selected, reading the list writes its first entry into
                // SelectedSystem. That is the first matching system, or the blank entry when none
                // match; on a variant row the blank entry's empty ID reads back as null, so the
                // next read assigns it again.
                if (SelectedSystem == null)
                {
                    this.SelectedSystem = syss[0];
                }
                return syss;
            }
        }

        /// <summary>
        /// Reading this list also writes the first cooling supply system into the cooling and
        /// heating selections that have no system chosen yet.
        /// </summary>
        public List<BelviLixProjectSystem> SupplyPipeSystems
        {
            get
            {
                List<BelviLixProjectSystem> systems = PipingSystems?.FindAll(sys => sys.SystemTypeID == MagiDefines.EWA_SystemType.SE_COOLING_SUPPLY) ?? new List<BelviLixProjectSystem>();
                if (systems.Count > 0)
                {
                    if (IsCoolingDevice && SelectedCoolingSystem == null)
                    {
                        SelectedCoolingSystem = systems[0];
                    }
                    if (IsHeatingDevice && SelectedHeatingSystem == null)
                    {
                        SelectedHeatingSystem = systems[0];
                    }
                }
                return systems;
            }
        }

        /// <summary>
        /// Reading this list also writes the first cooling return system into the cooling and
        /// heating return selections that have none yet. Heating selections draw on the same
        /// cooling supply and return system types as cooling ones.
        /// </summary>
        public List<BelviLixProjectSystem> ReturnPipeSystems
        {
            get
            {
                List<BelviLixProjectSystem> systems = PipingSystems?.FindAll(sys => sys.SystemTypeID == MagiDefines.EWA_SystemType.SE_COOLING_RETURN) ?? new List<BelviLixProjectSystem>();
                if (systems.Count > 0)
                {
                    if (IsCoolingDevice && SelectedCoolingRetSystem == null)
                    {
                        SelectedCoolingRetSystem = systems[0];
                    }
                    if (IsHeatingDevice && SelectedHeatingRetSystem == null)
                    {
                        SelectedHeatingRetSystem = systems[0];
                    }
                }
                return systems;
            }
        }

        /// <summary>
        /// A device counts as cooling when its cooling power is non-zero, so a non-beam row is
        /// neither cooling nor heating and gets no pipe default.
        /// </summary>
        public bool IsCoolingDevice
        {
            get
            {
                return CoolingPower != 0;
            }
        }

        public bool IsHeatingDevice
        {
            get
            {
                return HeatingPower != 0;
            }
        }

        public bool HeightLevelReadOnly
        {
            get
            {
                return Instance != null;
            }
        }

        /// <summary>
        /// Instance rows look up Instance.SystemId in Systems; variant rows use the selected
        /// variant's SystemId, where null or empty means no system. An ID not found in Systems also
        /// reads as null.
        /// </summary>
        public BelviLixProjectSystem SelectedSystem
        {
            get
            {
                if (Instance != null)
                {
                    if (Instance.SystemId == null) return null;
                    return Systems.Find(system => system.ID == Instance.SystemId);
                }
                else
                {
                    string systemId = Product?.Variants[Product.GetSelectedVariantIndex()].SystemId;
                    if (systemId == null || systemId == System.String.Empty) return null;
                    return Systems.Find(system => system.ID == systemId);
                }
            }
            // Stores only value.ID, on the instance or the variant; a null value throws.
            set
            {
                if (Instance != null)
                {
                    Instance.SystemId = value.ID;
                }
                else
                {
                    Product.Variants[Product.GetSelectedVariantIndex()].SystemId = value.ID;
                }
            }
        }

        public BelviLixProjectSystem SelectedCoolingSystem
        {
            get
            {
                if (Instance != null)
                {
                    // An instance that is not a climate beam has no pipe systems and reads null.
                    if (Instance is ClimateBeamInstance)
                    {
                        return ((ClimateBeamInstance)Instance).CoolingSystem;
                    }
                    return null;
                }
                return GetSelectedPipeSystem(MagiDefines.EWA_SystemType.SE_COOLING_SUPPLY, true);
            }
            set
            {
                // Any instance that is not a climate beam, or no instance at all, sends the value
                // to the product's selected variant instead.
                if (Instance is ClimateBeamInstance)
                {
                    ((ClimateBeamInstance)Instance).CoolingSystem = value;
                    return;
                }
                SetSelectedPipeSystem(value, MagiDefines.EWA_SystemType.SE_COOLING_SUPPLY, true);
            }
        }

        public BelviLixProjectSystem SelectedCoolingRetSystem
        {
            get
            {
                if (Instance != null)
                {
                    if (Instance is ClimateBeamInstance)
                    {
                        return ((ClimateBeamInstance)Instance).CoolinRetSystem;
                    }
                    return null;
                }
                return GetSelectedPipeSystem(MagiDefines.EWA_SystemType.SE_COOLING_RETURN, true);
            }
            set
            {
                if (Instance is ClimateBeamInstance)
                {
                    ((ClimateBeamInstance)Instance).CoolinRetSystem = value;
                    return;
                }
                SetSelectedPipeSystem(value, MagiDefines.EWA_SystemType.SE_COOLING_RETURN, true);
            }
        }

        public BelviLixProjectSystem SelectedHeatingSystem
        {
            get
            {
                if (Instance != null)
                {
                    if (Instance is ClimateBeamInstance)
                    {
                        return ((ClimateBeamInstance)Instance).HeatingSystem;
                    }
                    return null;
                }
                return GetSelectedPipeSystem(MagiDefines.EWA_SystemType.SE_COOLING_SUPPLY, false);
            }
            set
            {
                if (Instance is ClimateBeamInstance)
                {
                    ((ClimateBeamInstance)Instance).HeatingSystem = value;
                    return;
                }
                SetSelectedPipeSystem(value, MagiDefines.EWA_SystemType.SE_COOLING_SUPPLY, false);
            }
        }

        public BelviLixProjectSystem SelectedHeatingRetSystem
        {
            get
            {
                if (Instance != null)
                {
                    if (Instance is ClimateBeamInstance)
                    {
                        return ((ClimateBeamInstance)Instance).HeatingRetSystem;
                    }
                    return null;
                }
                return GetSelectedPipeSystem(MagiDefines.EWA_SystemType.SE_COOLING_RETURN, false);
            }
            set
            {
                if (Instance is ClimateBeamInstance)
                {
                    ((ClimateBeamInstance)Instance).HeatingRetSystem = value;
                    return;
                }
                SetSelectedPipeSystem(value, MagiDefines.EWA_SystemType.SE_COOLING_RETURN, false);
            }
        }

        /// <summary>
        /// Set once in FillProductModels; false for fire and flow dampers.
        /// </summary>
        public bool SystemsComboEnabled { get; set; }

        /// <summary>
        /// Picks one of the four pipe fields of a beam variant by type and isCooling: for example,
        /// (SE_COOLING_RETURN, false) gives HeatingRetSystem. Other types, non-beam variants or no
        /// product give null.
        /// </summary>
        private BelviLixProjectSystem GetSelectedPipeSystem(MagiDefines.EWA_SystemType sysType, bool isCooling)
        {
            if (Product?.Variants[Product.GetSelectedVariantIndex()] is ClimateBeamVariant)
            {
                var beam = (ClimateBeamVariant)Product.Variants[Product.GetSelectedVariantIndex()];
                switch (sysType)
                {
                    case MagiDefines.EWA_SystemType.SE_COOLING_SUPPLY:
                        if (isCooling)
                        {
                            return beam.CoolingSystem;
                        }
                        return beam.HeatingSystem;
                    case MagiDefines.EWA_SystemType.SE_COOLING_RETURN:
                        if (isCooling)
                        {
                            return beam.CoolingRetSystem;
                        }
                        return beam.HeatingRetSystem;
                }
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetSelectedPipeSystem for writes; a non-beam variant or any other system type
        /// stores nothing, and a null Product throws.
        /// </summary>
        private void SetSelectedPipeSystem(BelviLixProjectSystem system, MagiDefines.EWA_SystemType sysType, bool isCooling)
        {
            if (Product.Variants[Product.GetSelectedVariantIndex()] is ClimateBeamVariant)
            {
                var beam = (ClimateBeamVariant)Product.Variants[Product.GetSelectedVariantIndex()];
                switch (sysType)
                {
                    case MagiDefines.EWA_SystemType.SE_COOLING_SUPPLY:
                        if (isCooling)
                        {
                            beam.CoolingSystem = system;
                        }
                        else
                        {
                            beam.HeatingSystem = system;
                        }
                        break;
                    case MagiDefines.EWA_SystemType.SE_COOLING_RETURN:
                        if (isCooling)
                        {
                            beam.CoolingRetSystem = system;
                        }
                        else
                        {
                            beam.HeatingRetSystem = system;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts empty so the pipe system lists work for rows built without piping systems.
        /// </summary>
        public List<BelviLixProjectSystem> PipingSystems { get; set; } = new List<BelviLixProjectSystem>();
    }
}
