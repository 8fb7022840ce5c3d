/*
 * Contract for delivering alert data to a collection of users, either for several entities given
 * as id and code collections or for a single entity id and code; both report success as a bool and
 * a message through an out parameter.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Alerts.Delivery
{
    internal interface IAlertDefinitionDeliveryBase
    {
        bool DeliverWithMultipleIds(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver,
            IReadOnlyCollection<string> entitiesIds, IReadOnlyCollection<string> entitiesCodes, out string resultMessage);

        bool DeliverWithSingleId(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver,
            string entityId, string entityCode, out string resultMessage);
    }
}
