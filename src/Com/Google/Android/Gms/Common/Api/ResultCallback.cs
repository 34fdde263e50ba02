/*
 * Callback that receives a result whose type must implement the Result interface.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
  public interface ResultCallback<R> where R : Result
  {

    void onResult (R arg_Result_1);
  }
}
