using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using wyUpdate.Common;

namespace obteNix
{
}
