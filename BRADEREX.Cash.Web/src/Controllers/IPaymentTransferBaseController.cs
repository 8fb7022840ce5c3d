using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Models.Payment;
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Controllers
{

    /// <summary>
    /// The view model type must derive from the entity type itself, so it can be passed where the
    /// entity is expected.
    /// </summary>
    public interface IPaymentTransferBaseController<TPaymentTrasfer, TPaymentTrasferVM, TParticipants, TProperties>
        where TPaymentTrasfer : PaymentTransferBase<TParticipants, TProperties>, new()
        where TPaymentTrasferVM : TPaymentTrasfer, IViewModel<TPaymentTrasfer>, IPaymentTransferBaseVM, IPaymentTransferPropertiesBase, new()
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {

        /// <summary>
        /// Записывает выбранную запись в БД, и далее начинает процесс передачи её в Web сервис
        /// </summary>
        ActionResult SaveAndSendTransferToBank(EntityWithExtenders<TPaymentTrasferVM, long> entityWithExtenders);
        /// <summary>
        /// начинает процесс передачи выбранной ранее записи в Web сервис
        /// </summary>
        ActionResult SendTransferToBank(long id);
        
    }
}
