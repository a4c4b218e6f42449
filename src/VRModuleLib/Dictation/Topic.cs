using System;
using static VRModuleLib.Dictation.DnsShared;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Provides an abstract class for working with Topics from the Dragon Engine System
    /// </summary>
    public abstract class Topic
    {
        /// <summary>
        /// Stores the name of this topic
        /// </summary>
        protected string _strTopicName;

        /// <summary>
        /// The name property for this Topic object
        /// </summary>
        public string Name
        {
            get
            {
                return _strTopicName;
            }
            set
            {
                _strTopicName = value;
            }
        }

        /// <summary>
        /// Static Method to construct an instance of the Topic class
        /// </summary>
        /// <param name="strTopicName">The name of the topic for the construction</param>
        /// <returns></returns>
        public static Topic CreateInstance(string strTopicName)
        {
            // Only builds the object; nothing is created in the engine, for which CreateInSystem
            // is used.
            return new TopicImpl(strTopicName);
        }

        /// <summary>
        /// Creates a Topic in the Dragon System
        /// </summary>
        /// <param name="strTopicToCreate">The name of the Topic to create</param>
        /// <param name="speaker">The speaker for the Topic to create</param>
        /// <param name="topicBasedOn">The Topic to bease the created Topic on</param>
        /// <returns></returns>
        public static Topic CreateInSystem(string strTopicToCreate, Speaker speaker, Topic topicBasedOn)
        {
            TopicImpl newTopic = new TopicImpl(strTopicToCreate);
            // Returns null rather than throwing when creation fails, so callers have to check the
            // result.
            if (ResultCode.Success == newTopic.CreateInSystem(speaker, topicBasedOn))
            {
                return newTopic;
            }
            return null;
        }

        /// <summary>
        /// Deletes a Topic in the Dragon System
        /// </summary>
        /// <param name="speaker">The Speaker for the Topic to delete</param>
        /// <param name="topicToDelete">The Topic to delete</param>
        /// <returns>A ResultCode identifying sucess or failure of the operation</returns>
        public static ResultCode DeleteFromSystem(Speaker speaker, Topic topicToDelete)
        {
            ResultCode result;

            IEngineHybrid hInst = ComponentFactory.CreateEngineHybrid();
            // The speaker and topic are identified by name only; a null argument throws here
            // because nothing is caught.
            result = hInst.TopicDelete(speaker.Name, topicToDelete.Name);

            return result;
        }
    }

    /// <summary>
    /// Realizes the Topic abstract class
    /// </summary>
    internal class TopicImpl : Topic 
    {
        /// <summary>
        /// Creates the class, sets the name of the topic
        /// </summary>
        /// <param name="strTopicName">Name for the topic to create</param>
        public TopicImpl(string strTopicName) 
        {
            _strTopicName = strTopicName;
        }

        /// <summary>
        /// Creates this Topic in the DNS System
        /// </summary>
        /// <param name="speaker">The speaker for tht Topic to create</param>
        /// <param name="topicBasedOn">The Topic to base the creation on</param>
        /// <returns>A ResultCode identifying sucess or failure of the operation</returns>
        internal ResultCode CreateInSystem(Speaker speaker, Topic topicBasedOn)
        {
            ResultCode result;
            try
            {
                // Any exception from the engine becomes ResultCode.Failed and is logged; the base
                // topic is passed by name, so a null topicBasedOn also ends up here as a failure.
                DNSEngineControl.TopicCreate(speaker.Name, _strTopicName, topicBasedOn.Name);
                result = ResultCode.Success;
            }
            catch (Exception ex)
            {
                result = ResultCode.Failed;
                VRLog.Output(VRLog.LogType.Error, "TopicImpl", "CreateInSystem", ex.Message);
            }
            return result;
        }
    }
}
