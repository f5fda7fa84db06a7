/*
 * Collects an email address in a popup. Input events store the text and hide the error label. A
 * global "OnClickUpdateMail" event validates the text, saves it to the player, closes the popup,
 * reports the email subscription goal to DailyGoalsManager and, when the API is reachable, asks
 * the server handler to flush data. The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Text.RegularExpressions;



  public class EmailCollectionPopUp : MonoBehaviour
  {
      #region Inspector Fields
      [SerializeField]
      private UILabel errorMessageLabel;
      [SerializeField]
      private UILabel emailInputLabel;
      #endregion

      #region Instance Fields
      private string userEmail = string.Empty;
      #endregion


      #region MonoBehaviour Methods
      public void Awake()
      {
          // Registered for the object's whole lifetime, not just while enabled, and paired with
          // the removal in OnDestroy.
          EventExtension.AddGlobalEventListener(this, "OnClickUpdateMail", OnClickUpdateMail, 1);
      }
      
      public void OnEnable()
      {
          NGUITools.SetActive(errorMessageLabel.gameObject, false);
          emailInputLabel.text = Localization.Localize("add_email_address", "Email Address");
      }
      #endregion

      #region Event Methods
      public void OnEmailLabelInput(string input)
      {
          userEmail = input;
          NGUITools.SetActive(errorMessageLabel.gameObject, false);
      }

      public void OnClickUpdateMail(Com.EpixCode.Util.Events.EpixEvents.IEventObject obj)
      {
          // Empty and malformed addresses both just show the error label and leave the popup open.
          if (userEmail.Length == 0)
          {
              NGUITools.SetActive(errorMessageLabel.gameObject, true);
              return;
          }

          if (!isValidEmail(userEmail))
          {
              NGUITools.SetActive(errorMessageLabel.gameObject, true);
              return;
          }

          App.Player.Email = userEmail;
          App.Player.SaveState();
          NGUITools.SetActive(gameObject, false);

          DailyGoalsManager.sendEvent(GoalType.Action, 0, 0, "goal_subscribe_by_email", true,null);
          if (App.ApiRequester.Reachable())
          {
              ServerHandler.Instance.RequestDataFlush(false);
          }
      }
      #endregion



      #region Private Methods
      private bool isValidEmail(string email)
      {
          string strRegex = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
          Regex re = new Regex(strRegex, RegexOptions.IgnoreCase);
          return re.IsMatch(email);
      }

      private void OnDestroy()
      {
        EventExtension.RemoveGlobalEventListener(this, "OnClickUpdateMail", new System.Action<Com.EpixCode.Util.Events.EpixEvents.EventObject>(OnClickUpdateMail));
      }
      #endregion
  }
