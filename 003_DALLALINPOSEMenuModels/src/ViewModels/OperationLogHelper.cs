/*
 * Builds a static catalogue of loggable POS actions as a three-level tree: one module, nine
 * functions, and the operations under each function. The static constructor calls InitLogInfo.
 * That method creates each LogFunction with its LogOperation entries and attaches them to the POS
 * module. It then adds the module to the module list, copies its functions and their operations
 * into two flat lists, and finally stamps parent module and function IDs onto every function and
 * operation. IDs are enum values cast to int, and names come from GetDescription(), except for two
 * functions that get fixed literal names.
 */
using DALLALIN.RMS.Common;
using System.Collections.Generic;
using System.Linq;
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Has only static members, and every one of its lists is filled by the static constructor
    /// before any static member can be read.
    /// </summary>
    public class OperationLogHelper
    {
        /// <summary>
        /// The module tree; after initialization it holds a single entry, the POS module, and
        /// LogModules hands out this same list instance.
        /// </summary>
        private static List<LogModule> _listLogModule = new List<LogModule>();

        /// <summary>
        /// Runs once, before the first access to any static member. The public field initializers
        /// below run before this body, which is why InitLogInfo can append to ListPosFunctions and
        /// ListPosOperations without creating them. If InitLogInfo throws, every later access to
        /// the type raises TypeInitializationException.
        /// </summary>
        static OperationLogHelper()
        {
            InitLogInfo();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so anything a caller adds or removes changes
        /// the catalogue for every other caller.
        /// </summary>
        public static List<LogModule> LogModules
        {
            get { return _listLogModule; }
        }

        /// <summary>
        /// Flat list of the POS module's functions in build order: Bill, Dish, Payment, SaleOut,
        /// Daysettlement, RePayment, ShiftExchange, Login, Other. That is nine entries after
        /// initialization, and they are the same LogFunction objects that sit in the module tree.
        /// </summary>
        public static List<LogFunction> ListPosFunctions = new List<LogFunction>();

        /// <summary>
        /// Flat list of all 39 operations (8 + 11 + 7 + 3 + 3 + 1 + 1 + 3 + 2), ordered by function
        /// and then by the order each was added; the entries are the same objects the tree
        /// references.
        /// </summary>
        public static List<LogOperation> ListPosOperations = new List<LogOperation>();

        /// <summary>
        /// Works in three phases: construct each function with its operations, register the module,
        /// then derive the flat lists and parent IDs. The derivation reads the registered tree
        /// rather than the local variables, so any function added to posModule before registration
        /// ends up in both flat lists and gets its parent IDs.
        /// </summary>
        private static void InitLogInfo()
        {
            // Functions starts empty and is filled by the Add calls below; the module ID set here
            // is the ParentModuleId later stamped on every child.
            LogModule posModule = new LogModule
            {
                Name = LogModuleType.POS.GetDescription(),
                ID = (int)LogModuleType.POS,
                Functions = new List<LogFunction>()
            };

            // Every function follows the same pattern: ID and Name from one POSLogFunctionType
            // member, an empty Operations list, then one Add per operation. Operation IDs come
            // from the separate POSLogOperationType enum, so SaleOut, RePayment, ShiftExchange and
            // Login appear as a function and as an operation that are different enum members.
            LogFunction bill = new LogFunction
            {
                ID = (int)POSLogFunctionType.Bill,
                Name = POSLogFunctionType.Bill.GetDescription(),
                Operations = new List<LogOperation>()
            };
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.OpenTable,
                Name= POSLogOperationType.OpenTable.GetDescription()
            });
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.TableHeading,
                Name = POSLogOperationType.TableHeading.GetDescription()
            });
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.CombineTable,
                Name = POSLogOperationType.CombineTable.GetDescription()
            });
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.AddTable,
                Name = POSLogOperationType.AddTable.GetDescription()
            });
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.SplitTable,
                Name = POSLogOperationType.SplitTable.GetDescription()
            });
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.ChangeTable,
                Name = POSLogOperationType.ChangeTable.GetDescription()
            });
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.CancelTable,
                Name = POSLogOperationType.CancelTable.GetDescription()
            });
            bill.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.CancelOrder,
                Name = POSLogOperationType.CancelOrder.GetDescription()
            });
            // The order of these Add calls fixes the order of Functions and of ListPosFunctions.
            posModule.Functions.Add(bill);

            LogFunction dish = new LogFunction
            {
                ID = (int)POSLogFunctionType.Dish,
                Name = POSLogFunctionType.Dish.GetDescription(),
                Operations = new List<LogOperation>()
            };
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.OrderDishes,
                Name = POSLogOperationType.OrderDishes.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.PresentDishes,
                Name = POSLogOperationType.PresentDishes.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.CancelDishes,
                Name = POSLogOperationType.CancelDishes.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.DishTransferTable,
                Name = POSLogOperationType.DishTransferTable.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.ChangeDishPrice,
                Name = POSLogOperationType.ChangeDishPrice.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.RetuenOrder,
                Name = POSLogOperationType.RetuenOrder.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.DishWeight,
                Name = POSLogOperationType.DishWeight.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.ReminderDish,
                Name = POSLogOperationType.ReminderDish.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.DelOnlineOrder,
                Name = POSLogOperationType.DelOnlineOrder.GetDescription()
            });
            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.WaitCallUp,
                Name = POSLogOperationType.WaitCallUp.GetDescription()
            });

            dish.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.CrossDish,
                Name = POSLogOperationType.CrossDish.GetDescription()
            });
            posModule.Functions.Add(dish);

            // The final loop sets ParentModuleId on every function to its module's ID, so the
            // value given here is replaced by the same POS ID.
            LogFunction payment = new LogFunction
            {
                ID = (int)POSLogFunctionType.Payment,
                Name = POSLogFunctionType.Payment.GetDescription(),
                ParentModuleId= (int)LogModuleType.POS,
                Operations = new List<LogOperation>()
            };
            payment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.PaymentDiscount,
                Name = POSLogOperationType.PaymentDiscount.GetDescription()
            });
            payment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.Prepay,
                Name = POSLogOperationType.Prepay.GetDescription()
            });
            payment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.UndoPrepay,
                Name = POSLogOperationType.UndoPrepay.GetDescription()
            });
            payment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.PayTheBill,
                Name = POSLogOperationType.PayTheBill.GetDescription()
            });
            payment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.MemberConsumption,
                Name = POSLogOperationType.MemberConsumption.GetDescription()
            });

            payment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.ManulCutAmount,
                Name = POSLogOperationType.ManulCutAmount.GetDescription()
            });

            payment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.RefundAmount,
                Name = POSLogOperationType.RefundAmount.GetDescription()
            });

            posModule.Functions.Add(payment);

            LogFunction saleOut = new LogFunction
            {
                ID = (int)POSLogFunctionType.SaleOut,
                Name = POSLogFunctionType.SaleOut.GetDescription(),
                Operations = new List<LogOperation>()
            };
            saleOut.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.SaleOut,
                Name = POSLogOperationType.SaleOut.GetDescription()
            });
            saleOut.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.CancelSaleOut,
                Name = POSLogOperationType.CancelSaleOut.GetDescription()
            });
            saleOut.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.ClearSaleOut,
                Name = POSLogOperationType.ClearSaleOut.GetDescription()
            });
            posModule.Functions.Add(saleOut);

            // Held in a variable named life but registered under the Daysettlement function ID; it
            // groups the three day-settlement operations.
            LogFunction life = new LogFunction
            {
                ID = (int)POSLogFunctionType.Daysettlement,
                Name = POSLogFunctionType.Daysettlement.GetDescription(),
                Operations = new List<LogOperation>()
            };
            life.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.DaySettlement,
                Name = POSLogOperationType.DaySettlement.GetDescription()
            });
            life.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.ReDaySettlement,
                Name = POSLogOperationType.ReDaySettlement.GetDescription()
            });
            life.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.BatchDaySettlement,
                Name = POSLogOperationType.BatchDaySettlement.GetDescription()
            });
            posModule.Functions.Add(life);


            LogFunction rePayment = new LogFunction
            {
                ID = (int)POSLogFunctionType.RePayment,
                Name = POSLogFunctionType.RePayment.GetDescription(),
                Operations = new List<LogOperation>()
            };
            rePayment.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.RePayment,
                Name = POSLogOperationType.RePayment.GetDescription()
            });
            posModule.Functions.Add(rePayment);

            LogFunction shiftExchange = new LogFunction
            {
                ID = (int)POSLogFunctionType.ShiftExchange,
                Name = POSLogFunctionType.ShiftExchange.GetDescription(),
                Operations = new List<LogOperation>()
            };
            shiftExchange.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.ShiftExchange,
                Name = POSLogOperationType.ShiftExchange.GetDescription()
            });
            posModule.Functions.Add(shiftExchange);

            // Name is a fixed literal here rather than POSLogFunctionType.Login.GetDescription();
            // the Other function below is built the same way.
            LogFunction login= new LogFunction
            {
                ID = (int)POSLogFunctionType.Login,
                Name ="登录/登出",
                Operations = new List<LogOperation>()
            };
            login.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.Login,
                Name = POSLogOperationType.Login.GetDescription()
            });
           
            login.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.Logout,
                Name = POSLogOperationType.Logout.GetDescription()
            });
            login.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.Logoff,
                Name = POSLogOperationType.Logoff.GetDescription()
            });
            posModule.Functions.Add(login);

            LogFunction other = new LogFunction
            {
                ID = (int)POSLogFunctionType.Other,
                Name = "其它",
                Operations = new List<LogOperation>()
            };
            other.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.DeleteOfflineData,
                Name = POSLogOperationType.DeleteOfflineData.GetDescription()
            });
            other.Operations.Add(new LogOperation
            {
                ID = (int)POSLogOperationType.DeleteOnlineData,
                Name = POSLogOperationType.DeleteOnlineData.GetDescription()
            });
            posModule.Functions.Add(other);
            // Registration has to come before the lookups below, because they read _listLogModule
            // and not posModule.
            _listLogModule.Add(posModule);
            // With only the POS module registered, this lookup returns posModule itself.
            var registeredPosModule = _listLogModule.FirstOrDefault(t => t.ID == (int)LogModuleType.POS);

            // If the module is missing or its function list is null or empty, both flat lists stay
            // empty.
            if (registeredPosModule != null && registeredPosModule.Functions != null && registeredPosModule.Functions.Count > 0)
            {
                ListPosFunctions.AddRange(registeredPosModule.Functions);
                registeredPosModule.Functions.ForEach(f =>
                {
                    // A function whose Operations is null or empty adds nothing to
                    // ListPosOperations; every function built above has at least one operation.
                    if (f.Operations != null && f.Operations.Count > 0)
                    {
                        ListPosOperations.AddRange(f.Operations);
                    }
                });
            }

            // Walks every module, function and operation to set back-reference IDs. The flat lists
            // were filled earlier but hold the same objects, so they see these IDs too. Example:
            // CrossDish ends with ParentModuleId = (int)LogModuleType.POS and ParentFunctionId =
            // (int)POSLogFunctionType.Dish.
            _listLogModule.ForEach(m =>
            {
                if (m.Functions != null && m.Functions.Count > 0)
                {
                    m.Functions.ForEach(f =>
                    {
                        f.ParentModuleId = m.ID;
                        if (f.Operations != null && f.Operations.Count > 0)
                        {
                            f.Operations.ForEach(o =>
                            {
                                o.ParentModuleId = m.ID;
                                o.ParentFunctionId = f.ID;
                            });
                        }
                    });
                }
            });
        }
    }

    /// <summary>
    /// Top level of the log catalogue. Functions may be null, and the initialization loops skip
    /// such a module.
    /// </summary>
    public class LogModule
    {
        public string Name { get; set; }

        public int ID { get; set; }

        public List<LogFunction> Functions { get; set; }
    }

    /// <summary>
    /// Middle level: a loggable function, linked to its module by ParentModuleId rather than by an
    /// object reference.
    /// </summary>
    public class LogFunction
    {
        public int ParentModuleId { get; set; }

        public string Name { get; set; }

        public int ID { get; set; }

        public List<LogOperation> Operations { get; set; }
    }

    /// <summary>
    /// Leaf level: a single loggable action. It carries both its function's ID and its module's ID,
    /// so a flat list such as ListPosOperations can be filtered by function or module without
    /// walking the tree.
    /// </summary>
    public class LogOperation
    {
        public int ParentFunctionId { get; set; }

        public int ParentModuleId { get; set; }

        public string Name { get; set; }

        public int ID { get; set; }
    }
}
